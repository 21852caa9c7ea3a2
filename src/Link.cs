/*
 * Opens url with the system handler when the Button on the same GameObject is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class Link : MonoBehaviour
{
    public string url;

    private void Start()
    {
        GetComponent<Button>().onClick.AddListener(() => { LinkOpen(); });
    }

    void LinkOpen()
    {
        Application.OpenURL(url);
    }
}
