using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// A pool tab of the Pray window: its downloaded icon and its highlight.
/// </summary>
public class PrayTabImg : MonoBehaviour
{
    public UITexture m_texIcon;
    public GameObject m_objSelect;

    public void Init(string url)
    {
        WebRequest.GetUrl(url, OnIcon);
    }

    void OnIcon(UnityWebRequest www)
    {
        if (!string.IsNullOrEmpty(www.error))
        {
            DebugLog.Log(www.error);
            return;
        }
        m_texIcon.mainTexture = (www.downloadHandler as DownloadHandlerTexture).texture;
    }

    public void setSelect(bool select)
    {
        m_objSelect.SetActive(select);
    }
}
