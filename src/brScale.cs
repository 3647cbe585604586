/*
 * Animates the x scale toward a target X set from outside, changing it by 31.6 units per second
 * until it is within 0.45, then snapping to X and resetting X to -1, which means idle.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class brScale : MonoBehaviour
{
    public float X = -1;
    void Update()
    {
        if (X != -1 && X != transform.localScale.x)
        {
            ScaleX(X);
        }
    }
    void ScaleX(float x)
    {
        // For example, going from 1 to 3 at 60 fps adds about 0.53 a frame until the gap is 0.45
        // or less.
        if (Mathf.Abs(x - transform.localScale.x) > 0.45)
        {
            if (transform.localScale.x > x)
            {
                transform.localScale -= new Vector3(Time.smoothDeltaTime * 31.6f, 0, 0);
            }
            else if (transform.localScale.x < x)
            {
                transform.localScale += new Vector3(Time.smoothDeltaTime * 31.6f, 0, 0);
            }
        }
        else
        {
            transform.localScale = new Vector3(x, transform.localScale.y, transform.localScale.z);
            X = -1;
        }
    }
}
