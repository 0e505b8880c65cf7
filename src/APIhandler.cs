/*
 * Talks to the user's panel through UnityWebRequest coroutines. Every call except Login goes
 * through Ask, which reads the url and credentials from GameController.Instance.CurrentUserData
 * and runs its callback only when the request had no error, so a failed request just logs and
 * changes nothing. Login checks the account, stores it through DataHandler and hands off to
 * GameController. GetLists fetches six lists one after another and files the streams under their
 * categories. The info, catch-up and guide calls fill UIController and ScreenHandler fields or
 * switch their panels.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// Asks the user's IPTV panel: login, the six lists, movie and series info, catch-up listings and
/// the XMLTV guide.
/// </summary>
public class APIhandler : MonoBehaviour
{
    //function to build a panel request with the credentials in its query
    UnityWebRequest PanelRequest(string url, string username, string password, string page, string query)
    {
        // Username and password are escaped, e.g. "a b" becomes "a%20b". The query is appended
        // after the password, so it must begin with "&", as in "&action=get_live_streams".
        return UnityWebRequest.Get(url + "/" + page + "?username=" + Uri.EscapeDataString(username) + "&password=" + Uri.EscapeDataString(password) + query);
    }

    //function to ask the panel for the current user; answer gets the text, and is not called on an error
    IEnumerator Ask(string page, string query, Action<string> answer)
    {
        // Read on each call, so every request follows whoever is the current user at that moment.
        USERDATA user = GameController.Instance.CurrentUserData;
        UnityWebRequest request = PanelRequest(user.server_info.url, user.user_info.username, user.user_info.password, page, query);
        yield return request.SendWebRequest();
        // On an error the text is only logged and answer is never called; the caller's coroutine
        // resumes as usual.
        if (request.error != null)
        {
            Debug.Log(page + query + ": " + request.error);
            yield break;
        }
        answer(request.downloadHandler.text);
    }

    #region Login
    public IEnumerator Login(string url, string username, string password, Text message)
    {
        // The loader covers only the network wait; it is off again before any message or parsing.
        Loader.Instance.LoaderActivation();
        UnityWebRequest request = PanelRequest(url, username, password, "player_api.php", "");
        yield return request.SendWebRequest();
        Loader.Instance.Loaderdeactivation();
        if (request.error != null)
        {
            message.text = "Could not reach the server";
            yield break;
        }
        // The panel marks accepted credentials with user_info.auth equal to 1.
        USERDATA user = JsonMapper.ToObject<USERDATA>(request.downloadHandler.text);
        if (user.user_info.auth != 1)
        {
            message.text = "Invalid username or password";
            yield break;
        }
        message.text = "";
        // Saved under username + the url typed; an existing entry keeps its sort choices.
        user.server_info.url = url;
        Dictionary<string, USERDATA> dictdata = DataHandler.GetUsersdata();
        // The key is username and url joined with no separator, e.g. "u" and "x" give "ux";
        // logging in again keeps the saved SortData.
        if (dictdata.ContainsKey(username + url))
        {
            user.SortData = dictdata[username + url].SortData;
        }
        dictdata[username + url] = user;
        DataHandler.SaveUsersdata(dictdata);
        GameController.Instance.LoginSuccessful();
        // In client mode only, the credentials and the chosen portal index are remembered in
        // PlayerPrefs, and SelectUser is awaited.
        if (GameController.Instance.blnClientApp)
        {
            PlayerPrefs.SetString("Userid", username);
            PlayerPrefs.SetString("Password", password);
            PlayerPrefs.SetInt("Portal", GameController.Instance.UIControllerInstance.multiDnsDropdown.value);
            yield return GameController.Instance.SelectUser(user);
        }
    }
    #endregion

    #region Lists
    //function to load the live, movie and series categories and streams of the current user
    public IEnumerator GetLists()
    {
        string[] actions = { "get_live_categories", "get_live_streams", "get_vod_categories", "get_vod_streams", "get_series_categories", "get_series" };
        string[] answers = new string[actions.Length];
        for (int i = 0; i < actions.Length; i++)
        {
            // index is a per-iteration copy for the lambda to capture; the for loop's i is one
            // variable shared by every iteration.
            int index = i;
            yield return Ask("player_api.php", "&action=" + actions[i], text => answers[index] = text);
            // A null slot means Ask failed. The method stops before building anything, so
            // CurrentUserChannels keeps its earlier lists.
            if (answers[i] == null)
            {
                yield break;
            }
        }
        USERCHANNELS channels = new USERCHANNELS();
        channels.categories_LiveStream = JsonMapper.ToObject<List<Categories>>(answers[0]);
        channels.available_channels_LiveStream = JsonMapper.ToObject<List<AvailableChannel>>(answers[1]);
        channels.categories_Movie = JsonMapper.ToObject<List<Categories>>(answers[2]);
        channels.available_channele_Movie = JsonMapper.ToObject<List<AvailableChannel>>(answers[3]);
        channels.categories_SeriesStream = JsonMapper.ToObject<List<Categories>>(answers[4]);
        channels.available_channels_SeriesStream = JsonMapper.ToObject<List<AvailableChannel_Stream>>(answers[5]);
        // Each category holds its own streams, in panel order.
        foreach (Categories c in channels.categories_LiveStream)
        {
            // FindAll keeps the panel's stream order; category ids are compared as strings, and a
            // stream whose id matches no category is in no list.
            c.availableChannel = channels.available_channels_LiveStream.FindAll(o => o.category_id == c.category_id);
        }
        foreach (Categories c in channels.categories_Movie)
        {
            c.availableChannel = channels.available_channele_Movie.FindAll(o => o.category_id == c.category_id);
        }
        foreach (Categories c in channels.categories_SeriesStream)
        {
            c.availableChannel_Stream = channels.available_channels_SeriesStream.FindAll(o => o.category_id == c.category_id);
        }
        GameController.Instance.CurrentUserChannels = channels;
        // A new list holding the same category objects, so reordering the list in
        // CurrentUserChannels leaves this one's order unchanged.
        GameController.Instance.Default_categories_LiveStream = new List<Categories>(channels.categories_LiveStream);
    }
    #endregion

    #region Info
    public IEnumerator GetMovieInfo(AvailableChannel movie)
    {
        yield return Ask("player_api.php", "&action=get_vod_info&vod_id=" + movie.stream_id, text =>
        {
            // The casts expect name and plot to be JSON strings under "info".
            JsonData info = JsonMapper.ToObject(text)["info"];
            GameController.Instance.UIControllerInstance.MovieInfoName.text = (string)info["name"];
            GameController.Instance.UIControllerInstance.MovieInfoPlot.text = (string)info["plot"];
            GameController.Instance.MovieInfoGetSuccesFully();
        });
    }

    public IEnumerator GetSeriesInfo(AvailableChannel_Stream series)
    {
        // Set before the request, so it changes even if the request fails.
        GameController.Instance.currentAvailableChannel_Stream = series;
        yield return Ask("player_api.php", "&action=get_series_info&series_id=" + series.series_id, text =>
        {
            JsonData data = JsonMapper.ToObject(text);
            // One Categories a season, its episodes in availableEpisode.
            List<Categories> seasons = new List<Categories>();
            // Seasons are the keys of the episodes object in the order the JSON gives them, e.g.
            // key "1" becomes "Season 1". Each season's array is reserialized to be mapped into
            // Episode objects.
            foreach (string season in data["episodes"].Keys)
            {
                seasons.Add(new Categories
                {
                    category_name = "Season " + season,
                    availableEpisode = JsonMapper.ToObject<List<Episode>>(data["episodes"][season].ToJson())
                });
            }
            GameController.Instance.CurrentUserChannels.categories_Seasons = seasons;
            GameController.Instance.UIControllerInstance.SeriesInfoName.text = (string)data["info"]["name"];
            GameController.Instance.UIControllerInstance.SeriesInfoPlot.text = (string)data["info"]["plot"];
            GameController.Instance.SeiesInfoGetSuccessFully();
        });
    }
    #endregion

    #region Catchup
    //function to open the catch-up dates of a channel
    public IEnumerator GetCatchup(AvailableChannel channel)
    {
        yield return Ask("player_api.php", "&action=get_simple_data_table&stream_id=" + channel.stream_id, text =>
        {
            ScreenHandler screenHandler = GameController.Instance.ScreenHandlerInstance;
            // The date panel replaces the channel panel and its old rows are cleared before the
            // new list is built.
            screenHandler.CatchupChannelListPanel.SetActive(false);
            screenHandler.CatchupDateListPanel.SetActive(true);
            // Unity's Destroy takes effect later in the frame, so childCount and the indexes don't
            // shift during this loop.
            for (int i = 0; i < screenHandler.CatchupDateListing_Parent.childCount; i++)
            {
                GameObject.Destroy(screenHandler.CatchupDateListing_Parent.GetChild(i).gameObject);
            }
            Loader.Instance.LoaderActivation();
            // Started on ScreenHandler, so the list-building coroutine runs on that component.
            screenHandler.StartCoroutine(screenHandler.CreateCatchupDateList(text, channel.stream_id, channel.name));
        });
    }
    #endregion

    #region EPG
    //function of the EPG panel's install/update button
    public void InstallEpg()
    {
        StartCoroutine(Epg());
    }

    //function to download the guide, keep it as EPGDATA.bin and rebuild an open guide
    public IEnumerator Epg()
    {
        // The loader is switched off after Ask returns, even when the request failed, because
        // Ask's early exit ends only its own coroutine.
        Loader.Instance.LoaderActivation();
        yield return Ask("xmltv.php", "", text =>
        {
            // Any previous guide file is overwritten with the raw XMLTV text.
            File.WriteAllText(Application.persistentDataPath + "/EPGDATA.bin", text);
            GameController.Instance.CurrentEPGData = ReadEpg(text);
            // The guide list is rebuilt only if the EPG panel is open at that moment.
            if (GameController.Instance.ScreenHandlerInstance.EpgPanel.activeSelf)
            {
                GameController.Instance.ScreenHandlerInstance.GenerateEpgList();
            }
        });
        Loader.Instance.Loaderdeactivation();
    }

    /// <summary>
    /// Only direct programme children of the root are read. A missing attribute or element converts
    /// to null and is stored as an empty string.
    /// </summary>
    public static EPGDATA ReadEpg(string xmltv)
    {
        EPGDATA data = new EPGDATA();
        foreach (XElement p in XDocument.Parse(xmltv).Root.Elements("programme"))
        {
            data.epgProgramme.Add(new programme
            {
                channel = (string)p.Attribute("channel") ?? "",
                start = (string)p.Attribute("start") ?? "",
                stop = (string)p.Attribute("stop") ?? "",
                title = (string)p.Element("title") ?? "",
                desc = (string)p.Element("desc") ?? ""
            });
        }
        return data;
    }
    #endregion
}
