/*
 * Opens a web address when a hyperlink in this object's TextPic is clicked. The handler is
 * subscribed only while the component is enabled, and the clicked href name is matched against the
 * inspector-filled list of name and URL pairs.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI.Extensions;
using System.Collections.Generic;


public class HrefManager : MonoBehaviour 
{
    public List<HyperLinkDetails> hyperLinkDetails = new List<HyperLinkDetails>();

    void OnEnable()
    {
        gameObject.GetComponent<TextPic>().onHrefClick.AddListener(OnHrefClick);
    }

    void OnDisable()
    {
        gameObject.GetComponent<TextPic>().onHrefClick.RemoveListener(OnHrefClick);
    }

    void OnHrefClick(string hrefName)
    {
        Debug.Log("Click on the " + hrefName);
        for(int i = 0; i < hyperLinkDetails.Count; i++)
        {
            // The first entry whose name matches wins; if no name matches, nothing opens.
            if(hyperLinkDetails[i].hyperlinkName == hrefName)
            {
                Application.OpenURL(hyperLinkDetails[i].hyperlinkURL);
                return;
            }
        }
    }
}

[System.Serializable]
public class HyperLinkDetails
{
    public string hyperlinkName;
    public string hyperlinkURL;
}
