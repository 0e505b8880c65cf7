/*
 * Fills one list row from a channel or a catch-up programme and loads the channel icon. Init sets
 * the name, starts the icon load and hooks the name button: a LIVE row records the channel and its
 * position, then builds the EPG list; any other type asks APIhandler for the channel's catch-up
 * data. LoadIcon keeps the image in the file that ScreenHandler.ResolvePath names.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// A channel row (live or catch-up) with its icon, or a catch-up programme row.
/// </summary>
public class CateegoryTemplate : MonoBehaviour
{
    [SerializeField]
    Text ChannelName;
    [SerializeField]
    Image ChannelIcon;
    [SerializeField]
    Text StartTime;
    [SerializeField]
    Text EndTime;

    //type is "LIVE" or "CATCHUP"
    public void Init(AvailableChannel channel, string type)
    {
        ChannelName.text = channel.name;
        if (!string.IsNullOrEmpty(channel.stream_icon))
        {
            StartCoroutine(LoadIcon(channel.stream_icon));
        }
        // Each Init call adds another listener, so a row initialized twice runs both on a click.
        ChannelName.GetComponent<Button>().onClick.AddListener(() =>
        {
            if (type == "LIVE")
            {
                GameController.Instance.currentAvailableChannel = channel;
                // IndexOf gives -1 if the channel is not in the current category's list.
                GameController.Instance.channelIndex = GameController.Instance.CurrentCategories.availableChannel.IndexOf(channel);
                GameController.Instance.ScreenHandlerInstance.GenerateEpgList();
            }
            else
            {
                GameController.Instance.APIhandlerInstance.StartCoroutine(GameController.Instance.APIhandlerInstance.GetCatchup(channel));
            }
        });
    }

    public void InitCatchup(Catchup catchup, int streamid)
    {
        ChannelName.text = catchup.title;
        StartTime.text = catchup.start;
        EndTime.text = catchup.end;
    }

    //function to show the icon, downloading it once into the file the EPG header reads
    IEnumerator LoadIcon(string url)
    {
        string path = GameController.Instance.ScreenHandlerInstance.ResolvePath(url);
        // A file already on disk is reused without downloading; a failed download leaves the icon
        // unchanged.
        if (!File.Exists(path))
        {
            UnityWebRequest request = UnityWebRequest.Get(url);
            yield return request.SendWebRequest();
            if (request.error != null)
            {
                yield break;
            }
            File.WriteAllBytes(path, request.downloadHandler.data);
        }
        // The 50 by 50 size is only a start value; LoadImage resizes the texture to the image it
        // reads.
        var texture = new Texture2D(50, 50);
        texture.LoadImage(File.ReadAllBytes(path));
        ChannelIcon.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
    }
}
