// A plain stand-in for the UniWebView web view plug-in (a renderer): done() loads web.url with a GET,
// as the web view would, and prints the page it got.
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class UniWebView : MonoBehaviour
{
    public void done()
    {
        StartCoroutine(Load(web.url));
    }

    IEnumerator Load(string url)
    {
        using (UnityWebRequest www = UnityWebRequest.Get(url))
        {
            yield return www.SendWebRequest();
            System.Console.WriteLine("web view: " + (www.isNetworkError || www.isHttpError ? www.error : www.downloadHandler.text));
        }
    }
}
