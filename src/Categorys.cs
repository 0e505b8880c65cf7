using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// A category row (live, movie, series, catch-up category or catch-up date) with its count.
/// </summary>
public class Categorys : MonoBehaviour
{
    [SerializeField]
    Text CategoryName;
    [SerializeField]
    Text ChannelCount;

    //type is "Live", "Movie", or null for series
    public void Init(string name, string count, Categories category, string type)
    {
        Show(name, count, () =>
        {
            ScreenHandler screenHandler = GameController.Instance.ScreenHandlerInstance;
            if (type == "Live")
            {
                // The panel order is taken from the full list, since sorting replaces the
                // category's own list.
                GameController.Instance.CurrentCategories = category;
                GameController.Instance.Default_availableChannel = GameController.Instance.CurrentUserChannels.available_channels_LiveStream.FindAll(o => o.category_id == category.category_id);
                screenHandler.OpenChannelListPanel(GameController.Instance.CurrentCategories);
            }
            else
            {
                // The movie and series lists do not close the category list themselves, and the
                // sort and search handlers look for it by name.
                GameObject.Find("CategoryList").SetActive(false);
                if (type == "Movie")
                {
                    screenHandler.Call_CreateMovieListbyCategory();
                }
                else
                {
                    screenHandler.Call_CreateSeriesStreambyCategory();
                }
            }
        });
    }

    public void InitCatchup(string name, string count, List<AvailableChannel> channels)
    {
        Show(name, count, () => GameController.Instance.ScreenHandlerInstance.OpenCatchuphannelListPanel(channels));
    }

    public void InitCatchupDate(string date, string count, List<Catchup> catchups, int streamid, string name)
    {
        Show(date, count, () => GameController.Instance.ScreenHandlerInstance.OpenCatchupListPanel(catchups, date, streamid));
    }

    void Show(string name, string count, UnityAction onClick)
    {
        CategoryName.text = name;
        ChannelCount.text = count;
        CategoryName.GetComponent<Button>().onClick.AddListener(onClick);
    }
}
