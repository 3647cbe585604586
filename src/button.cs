/*
 * Slides the object's local x toward a target X set from outside, moving 8 units per second until
 * it is within 0.15, then snapping onto X and resetting X to -1 so Update stops moving it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class button : MonoBehaviour
{
    public float X = -1;

    void Update()
    {
        if (X != -1 && X != transform.localPosition.x)
        {
            MoveToX(X);
        }
    }
    void MoveToX(float x)
    {
        // For example, at 60 fps each frame moves about 0.13, so it steps until the gap is 0.15 or
        // less.
        if (Mathf.Abs(x - transform.localPosition.x) > 0.15)
        {
            if (transform.localPosition.x > x)
            {
                transform.localPosition -= new Vector3(Time.smoothDeltaTime * 8, 0, 0);
            }
            else if (transform.localPosition.x < x)
            {
                transform.localPosition += new Vector3(Time.smoothDeltaTime * 8, 0, 0);
            }
        }
        else
        {
            transform.localPosition = new Vector3(x, transform.localPosition.y, transform.localPosition.z);
            X = -1;
        }
    }
}
