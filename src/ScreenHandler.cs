/*
 * Drives the screen flow of a media app built from panels: it turns panel GameObjects on and off
 * and rebuilds each list view by destroying the old rows under a parent Transform and
 * instantiating a template per item. The lists cover live channels, movies, series, episodes,
 * catch-up entries, stored users and programme-guide rows. Most rows are built in coroutines that
 * yield between rows. Sort choices are read from GameController.Instance.CurrentUserData.SortData
 * and saved through DataHandler, and search text from UIController input fields narrows each list.
 * strPanelHeading and blnEpisode record which movie-style list is on screen, and the back, sort
 * and search handlers branch on them. Several entry points first check the daily auto-update
 * preferences and may start a refresh instead of building the list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
using LitJson;
using UnityEngine.UI;
using frame8.ScrollRectItemsAdapter;
using frame8.Logic.Misc.Visual.UI.ScrollRectItemsAdapter;
using OneP.Samples;
using System.IO;

/// <summary>
/// The component expects a GameController and a UIController on the same GameObject, because
/// OnEnable and the list builders fetch both with GetComponent. Most other calls go through the
/// GameController.Instance singleton, so the two access paths are assumed to reach the same data.
/// </summary>
public class ScreenHandler : MonoBehaviour
{
    #region PanelVariables

    /// <summary>
    /// Navigation works only by SetActive on these panels. The public ones are also switched from
    /// outside this class, for example MovieListGridPanel through
    /// GameController.Instance.ScreenHandlerInstance in BackFromGridPanel.
    /// </summary>
    [Header("Panels")]
    [SerializeField]
    GameObject loginPanel;
    [SerializeField]
    GameObject ManageUserPanel;
    [SerializeField]
    public GameObject DashBoardPanel;
    [SerializeField]
    GameObject CatergoryListPanel;
    [SerializeField]
    GameObject ChannelListPanel;
    [SerializeField]
    public GameObject MovieListPanel;
    [SerializeField]
    public GameObject MovieListGridPanel;
    [SerializeField]
    GameObject MovieInfoPanel;
    [SerializeField]
    GameObject SeriesInfoPanel;
    [SerializeField]
    GameObject UserInfoPanel;
    [SerializeField]
    GameObject AboutUsPanel;
    [SerializeField]
    GameObject ClientLoginPanel;
    [SerializeField]
    public GameObject CatchupChannelListPanel;
    [SerializeField]
    GameObject CatchupCatergoryListPanel;
    [SerializeField]
    public GameObject CatchupDateListPanel;
    [SerializeField]
    public GameObject CatchupListPanel;

    /// <summary>
    /// Filled in OnEnable and used only to add and remove the three event handlers; every other
    /// call in this class goes through GameController.Instance instead.
    /// </summary>
    GameController gameController;

    #endregion

    /// <summary>
    /// Each Header group below pairs a row template with the parent Transform that receives its
    /// copies. Every rebuild first destroys all children of that parent and then instantiates fresh
    /// rows, so the parent must hold nothing but generated rows.
    /// </summary>
    [Header("ManageUserList")]
    public GameObject ManageUserListTemplate;
    public Transform ManageUserList_Parent;

    [Header("CategoryList")]
    public GameObject ChannelTemplate;
    public Transform ChannelList_Parent;
    /// <summary>
    /// Empty-state label for the live category screen; CreateCatergotyList shows it when the whole
    /// live channel list has no entries, not when a single category is empty.
    /// </summary>
    public GameObject channel_Text;
    [SerializeField]
    public Text CategoryName;

    [Header("ChannelList")]
    public GameObject ChannelLISTTemplate;
    public Transform ChannelListing_Parent;
    /// <summary>
    /// Empty-state label for the channel list, shown by CreateChannelList when the filtered or
    /// unfiltered source has zero entries.
    /// </summary>
    public GameObject channelList_Text;
    [SerializeField]
    public GameObject NoRecordFoundPlayer;

    [Header("MovieList")]
    public GameObject MovieListTemplate;
    public Transform MovieList_Parent;
    public Transform Grid_Parent;

    [Header("SeasonList")]
    public GameObject SeasonListTemplate;
    public Transform SeasonList_Parent;

    [Header("MovieListcategory")]
    public GameObject MovieListTemplate_category;
    public Transform MovieList_Parent_category;
    /// <summary>
    /// Empty-state label shared by the movie, series and episode category lists; it is shown when
    /// no category produced a row.
    /// </summary>
    public GameObject MovieListCategory_Text;

    [Header("CatchupCategoryList")]
    public GameObject CatchupChannelTemplate;
    public Transform CatchupChannelList_Parent;
    /// <summary>
    /// Empty-state label for the catch-up category screen, shown when no live category holds a
    /// channel with tv_archive equal to 1.
    /// </summary>
    public GameObject Catchupchannel_Text;

    [Header("CatchupChannelList")]
    public GameObject CatchupChannelLISTTemplate;
    public Transform CatchupChannelListing_Parent;
    public GameObject CatchupchannelList_Text;

    [Header("CatchupDateList")]
    public GameObject CatchupDateLISTTemplate;
    public Transform CatchupDateListing_Parent;
    /// <summary>
    /// Empty-state label for the catch-up date list, shown when the parsed listings contain no
    /// archived past entry.
    /// </summary>
    public GameObject CatchupDateList_Text;

    [Header("CatchupList")]
    public GameObject CatchupLISTTemplate;
    public Transform CatchupListing_Parent;
    public GameObject CatchupList_Text;

    #region Userinfo
    /// <summary>
    /// The account fields are filled once per visit by UserInfo; TimeTxt and DateTxt are rewritten
    /// every frame by Update.
    /// </summary>
    [Header("Userinfo")]
    [SerializeField]
    Text Username;
    [SerializeField]
    Text AccountStatus;
    [SerializeField]
    Text ExpiryDate;
    [SerializeField]
    Text IsTrial;
    [SerializeField]
    Text ActiveConnection;
    [SerializeField]
    Text CreatedAt;
    [SerializeField]
    Text MaxConnection;
    [SerializeField]
    Text TimeTxt;
    [SerializeField]
    Text DateTxt;
    #endregion

    #region EpgVaribles
    /// <summary>
    /// GenerateList fills Epg_Parent as a four-column grid: one header row of four cells, then
    /// start, end, title and description cells for each programme. Update sizes the cells to a
    /// quarter of the parent width so four cells share each row.
    /// </summary>
    [Header("EpgList")]
    public GameObject EpgPanel;
    public Transform Epg_Parent;
    public GameObject EpgStartTemplate;
    public GameObject EpgEndTimeTemplate;
    public GameObject EpgTitleTemplate;
    public GameObject EpgDescTemplate;
    [SerializeField]
    Text EpgChannelName;

    [SerializeField]
    public Image EpgChannelImage;
    [SerializeField]
    public Sprite EpgChannelImageBlank;
    public Transform Epg_StartImg;
    public Transform Epg_EndImg;
    public Transform Epg_TitleImg;
    public Transform Epg_Descimg;
    public GameObject EpgRecordNotFound;
    /// <summary>
    /// ObjEpgInstall and EpgRecordNotFound are shown together when the selected channel has no
    /// programmes. btnEpgInstall reads as update when EPGDATA.bin exists and as install when it
    /// does not.
    /// </summary>
    public GameObject ObjEpgInstall;
    [SerializeField]
    Text btnEpgInstall;

    #endregion

    #region Subtitles
    [Header("Subtitle")]
    public GameObject SubtitleTemplate;
    public Transform SubtitleList_Parent;
    public GameObject NoSubtitleFound;
    #endregion

    #region Audio tracks
    [Header("AudioTrack")]
    public GameObject AudioTemplate;
    public Transform AudioList_Parent;
    public GameObject NoAudioFound;
    #endregion

    #region Others
    [Header("Others")]
    [SerializeField]
    GameObject RefreshLiveMoviesSeries;
    [SerializeField]
    GameObject LogoutPopupPanel;
    [SerializeField]
    GameObject SortingPanel;
    [SerializeField]
    GameObject SortTopAdded;
    [SerializeField]
    public GameObject ExitPopup;
    [SerializeField]
    public GameObject Menu;
    [HideInInspector]
    public bool blnMenu;
    #endregion

    #region MovieToggle
    [SerializeField]
    public Dropdown menuDropDown;
    public Sprite[] menuimage;
    [SerializeField]
    public Image imgDefault;
    [SerializeField]
    public Image imgAtoZ;
    [SerializeField]
    public Image imgZtoA;
    [SerializeField]
    public Image imgTopAdded;
    /// <summary>
    /// SortDefault gives element 0 to the sort option that is currently selected and element 1 to
    /// every other option, so the array needs at least two sprites.
    /// </summary>
    [SerializeField]
    public Sprite[] ToggleImg;
    [HideInInspector]
    public string strSort;
    #endregion

    #region Others
    /// <summary>
    /// GenerateList draws the four header cells with fonts[1] and every programme cell with
    /// fonts[0], so at least two fonts must be assigned.
    /// </summary>
    [SerializeField]
    Font[] fonts;
    /// <summary>
    /// Set by CallCreateEpisodeListPanel(true) while an episode list is open from a series.
    /// BackMovieListPanelToDeshBoard clears it and returns to SeriesInfoPanel, and
    /// BackFromGridPanel uses it to pick the episode rebuild.
    /// </summary>
    [HideInInspector]
    public bool blnEpisode;
    /// <summary>
    /// Cursor into categories_Movie or categories_SeriesStream while CreateCatergotyList emits its
    /// two fixed rows ahead of the real categories.
    /// </summary>
    [HideInInspector]
    public int categoryIndex;
    /// <summary>
    /// Holds "MOVIES", "SERIES" or "EPISODE" once one of those lists has been opened. MovieSearch,
    /// SortDefault, the sort handler and both back-from-grid and back-from-info handlers branch on
    /// it; while it is still empty those branches do nothing.
    /// </summary>
    [HideInInspector]
    public string strPanelHeading = "";
    /// <summary>
    /// Working lists for search results. Each filter pass replaces the list with a fresh ToList
    /// result, and OpenMovieListPanel reads these lists whenever the movie search field holds text.
    /// </summary>
    [HideInInspector]
    List<AvailableChannel> AvailableChannelLive = new List<AvailableChannel>();
    [HideInInspector]
    List<AvailableChannel> AvailableChannelMovie = new List<AvailableChannel>();
    [HideInInspector]
    List<AvailableChannel_Stream> AvailableChannelSeries = new List<AvailableChannel_Stream>();
    [HideInInspector]
    List<Episode> AavailableChannelEpisode = new List<Episode>();
    /// <summary>
    /// Rebuilt with a new list for each live category in CreateCatchupCategory. Each catch-up
    /// category row receives the list built for it, and later passes do not alter that list because
    /// ToList returns a new instance each time.
    /// </summary>
    [HideInInspector]
    public List<AvailableChannel> availablecatchupChannel = new List<AvailableChannel>();
    [HideInInspector]
    public bool blnPageChanged = false;
    #endregion

    #region ScreenSetting

    /// <summary>
    /// Last width seen on ChannelList_Parent. Update compares against it so the grid cell sizes are
    /// set only when that width changes.
    /// </summary>
    float fltListWidth;

    #endregion

    #region ScroolViewAdapter

    ISRIA[] _Adapters;

    /// <summary>
    /// Convenience overload that accepts a single adapter. The boolean options are passed through
    /// unchanged to the array overload.
    /// </summary>
    public void Init(ISRIA adapter, bool addGravityCommand = true, bool addItemEdgeFreezeCommand = true, bool addContentEdgeFreezeCommand = true, bool addServerDelaySetting = true, bool addOneItemAddRemovePanel = true)
    {
        // Wraps the adapter in a one-element array so both overloads store the same shape in
        // _Adapters.
        Init(new ISRIA[] { adapter }, addGravityCommand, addItemEdgeFreezeCommand, addContentEdgeFreezeCommand, addServerDelaySetting, addOneItemAddRemovePanel);
    }

    public void Init(ISRIA[] adapters, bool addGravityCommand = true, bool addItemEdgeFreezeCommand = true, bool addContentEdgeFreezeCommand = true, bool addServerDelaySetting = true, bool addOneItemAddRemovePanel = true)
    {
        _Adapters = adapters;
    }
    #endregion

    /// <summary>
    /// Subscribes the three panel handlers each time the component is enabled; OnDisable removes
    /// the same three, so a disable and re-enable cycle keeps one subscription per event. The menu
    /// always starts hidden.
    /// </summary>
    private void OnEnable()
    {
        // Runs before the subscriptions because they need this reference; a missing GameController
        // on this GameObject would make the next line throw.
        gameController = GetComponent<GameController>();
        gameController.LoginSuccessful += LoginSuccessful;
        gameController.MovieInfoGetSuccesFully += OpenMovieInfoPanel;
        gameController.SeiesInfoGetSuccessFully += OpenSeriesInfoPanel;
        Menu.SetActive(false);
    }

    private void OnDisable()
    {
        gameController.LoginSuccessful -= LoginSuccessful;
        gameController.MovieInfoGetSuccesFully -= OpenMovieInfoPanel;
        gameController.SeiesInfoGetSuccessFully -= OpenSeriesInfoPanel;
    }

    #region LoginPanel


    /// <summary>
    /// Called through the LoginSuccessful event. It hides the browsing panels but leaves
    /// DashBoardPanel as it is. Outside client mode it opens the user manager and starts rebuilding
    /// the stored-user list.
    /// </summary>
    public void LoginSuccessful()
    {
        loginPanel.SetActive(false);
        CatergoryListPanel.SetActive(false);
        ChannelListPanel.SetActive(false);
        MovieListPanel.SetActive(false);
        MovieInfoPanel.SetActive(false);
        SeriesInfoPanel.SetActive(false);
        UserInfoPanel.SetActive(false);
        AboutUsPanel.SetActive(false);
        ClientLoginPanel.SetActive(false);
        MovieListGridPanel.SetActive(false);
        if (GameController.Instance.blnClientApp == false)
        {
            ManageUserPanel.SetActive(true);
            StartCoroutine(Genrateuser());
        }
        GameController.Instance.UIControllerInstance.HideSwitchUser();
    }

    /// <summary>
    /// Remember-me path: it shows the dashboard directly and does not hide any other panel, so it
    /// relies on the rest of the panels being hidden already.
    /// </summary>
    public void LoginSuccessfulWithRemeberMe()
    {
        DashBoardPanel.SetActive(true);
        GameController.Instance.UIControllerInstance.HideSwitchUser();
    }
    #endregion

    #region ManageUser
    /// <summary>
    /// Rebuilds the user list from whatever DataHandler.GetUsersdata returns now, so a removed user
    /// disappears only once the removal is already saved there.
    /// </summary>
    public void Deleteuser()
    {
        StartCoroutine(Genrateuser());
    }
    /// <summary>
    /// Destroy in Unity is deferred to the end of the frame, so childCount does not shrink during
    /// the loop and the index loop reaches every old row. Users are then added one per frame, in
    /// the dictionary's enumeration order.
    /// </summary>
    IEnumerator Genrateuser()
    {
        Dictionary<string, USERDATA> dictdata = DataHandler.GetUsersdata();
        for (int i = 0; i < ManageUserList_Parent.childCount; i++)
        {
            GameObject.Destroy(ManageUserList_Parent.GetChild(i).gameObject);
        }
        foreach (KeyValuePair<string, USERDATA> entry in dictdata)
        {
            {
                GameObject itemObj = GameObject.Instantiate<GameObject>(ManageUserListTemplate, ManageUserList_Parent);
                itemObj.transform.localScale = Vector3.one;
                itemObj.GetComponent<ManageUser>().Init(entry.Value);
                yield return true;
            }
        }
    }
    /// <summary>
    /// StopAllCoroutines runs first so that any list still being built stops adding rows under a
    /// panel that is about to be hidden. Both player objects and the movie search box are closed as
    /// well, leaving only the dashboard visible.
    /// </summary>
    public void ShowDashBoard()
    {
        StopAllCoroutines();
        loginPanel.SetActive(false);
        ManageUserPanel.SetActive(false);
        CatergoryListPanel.SetActive(false);
        ChannelListPanel.SetActive(false);
        MovieInfoPanel.SetActive(false);
        SeriesInfoPanel.SetActive(false);
        UserInfoPanel.SetActive(false);
        AboutUsPanel.SetActive(false);
        ClientLoginPanel.SetActive(false);
        MovieListPanel.SetActive(false);
        EpgPanel.SetActive(false);
        CatchupCatergoryListPanel.SetActive(false);
        CatchupChannelListPanel.SetActive(false);
        CatchupDateListPanel.SetActive(false);
        CatchupListPanel.SetActive(false);
        GameController.Instance.umpPlayerObj_Mov.SetActive(false);
        GameController.Instance.umpPlayerObj_Live.SetActive(false);
        GameController.Instance.UIControllerInstance.objMovieSearch_InputField.SetActive(false);
        MovieListGridPanel.SetActive(false);
        DashBoardPanel.SetActive(true);
    }
    /// <summary>
    /// Only swaps the dashboard and login panel for the user manager; the list shown is whatever
    /// Genrateuser built last.
    /// </summary>
    public void OpenManageuser()
    {
        DashBoardPanel.SetActive(false);
        ManageUserPanel.SetActive(true);
        loginPanel.SetActive(false);
    }
    /// <summary>
    /// Shows the login form and hides the dashboard, user manager and user info panels; other
    /// panels keep their state.
    /// </summary>
    public void OpenLoginPanel()
    {
        DashBoardPanel.SetActive(false);
        ManageUserPanel.SetActive(false);
        UserInfoPanel.SetActive(false);
        loginPanel.SetActive(true);
    }
    /// <summary>
    /// Client-mode login. It hides every browsing panel and pre-fills the form from PlayerPrefs.
    /// Missing keys come back as an empty string or 0, so the portal dropdown falls back to its
    /// first entry.
    /// </summary>
    public void OpenLoginPanelClient()
    {
        loginPanel.SetActive(false);
        ManageUserPanel.SetActive(false);
        CatergoryListPanel.SetActive(false);
        ChannelListPanel.SetActive(false);
        MovieInfoPanel.SetActive(false);
        SeriesInfoPanel.SetActive(false);
        UserInfoPanel.SetActive(false);
        AboutUsPanel.SetActive(false);
        MovieListPanel.SetActive(false);
        DashBoardPanel.SetActive(false);
        ClientLoginPanel.SetActive(true);
        GameController.Instance.UIControllerInstance.ClientPassword_InputField.text = PlayerPrefs.GetString("Password");
        GameController.Instance.UIControllerInstance.ClientUserName_InputField.text = PlayerPrefs.GetString("Userid");
        GameController.Instance.UIControllerInstance.multiDnsDropdown.value = PlayerPrefs.GetInt("Portal");
    }
    #endregion

    #region ChanelSearch
    //function to show/hide search box and clear icon when search box is empty
    public void ShowHideChannelSearchBoxClearIcon()
    {
        // Shows the clear icon only while there is text, then rebuilds the channel list for
        // GameController.Instance.CurrentCategories so the list follows the current search text.
        if (!string.IsNullOrEmpty(GameController.Instance.UIControllerInstance.ChannelSearch_InputField.text))
        {
            GameController.Instance.UIControllerInstance.objChannelSearchBoxClear.SetActive(true);
        }
        else
        {
            GameController.Instance.UIControllerInstance.objChannelSearchBoxClear.SetActive(false);
        }
        StartCoroutine(CreateChannelList(GameController.Instance.CurrentCategories));
    }

    //function to clearInputFeild when going to categories
    public void ClearInputFieldChannel()
    {
        GameController.Instance.UIControllerInstance.ChannelSearch_InputField.text = null;
        GameController.Instance.UIControllerInstance.ChannelSearch_InputField.ActivateInputField();
    }

    /// <summary>
    /// GameObject.Find returns only active objects, so finding InputFieldChannel means the search
    /// box is open. An open box is emptied and hidden, so later list builds run unfiltered; a
    /// closed box is shown and focused.
    /// </summary>
    public void ShowHideChannelSearchBox()
    {
        if (GameObject.Find("InputFieldChannel"))
        {
            if (!string.IsNullOrEmpty(GameController.Instance.UIControllerInstance.ChannelSearch_InputField.text))
            {
                GameController.Instance.UIControllerInstance.ChannelSearch_InputField.text = null;
            }
            GameController.Instance.UIControllerInstance.objChannelSearch_InputField.SetActive(false);
        }
        else
        {
            GameController.Instance.UIControllerInstance.objChannelSearch_InputField.SetActive(true);
            GameController.Instance.UIControllerInstance.ChannelSearch_InputField.ActivateInputField();
        }
    }

    /// <summary>
    /// Closes an open channel search first, so the cleared text does not filter the channel list
    /// the next time it is built.
    /// </summary>
    public void BackFromChannelListPanelToCategorie()
    {
        if (GameObject.Find("InputFieldChannel")) ShowHideChannelSearchBox();
        DashBoardPanel.SetActive(false);
        ManageUserPanel.SetActive(false);
        loginPanel.SetActive(false);
        CatergoryListPanel.SetActive(true);
        ChannelListPanel.SetActive(false);
    }
    #endregion

    #region MovieSearch
    //function to go back to catergory from movies
    public void BackTomoviePanelToCategorie()
    {
        // Returns from the movie list to the category screen by panel switching only; the movie
        // rows stay under MovieList_Parent_category until the next rebuild.
        DashBoardPanel.SetActive(false);
        ManageUserPanel.SetActive(false);
        loginPanel.SetActive(false);
        CatergoryListPanel.SetActive(true);
        MovieListPanel.SetActive(false);
    }

    public void ShowHideMovieSearchBox()
    {
        // Same toggle as the channel search box: an open movie search box is emptied and hidden,
        // and a closed one is shown and focused. The Find call tests whether it is open because
        // inactive objects are not found.
        if (GameObject.Find("InputFieldMovie"))
        {
            if (!string.IsNullOrEmpty(GameController.Instance.UIControllerInstance.MovieSearch_InputField.text))
            {
                GameController.Instance.UIControllerInstance.MovieSearch_InputField.text = null;
            }
            GameController.Instance.UIControllerInstance.objMovieSearch_InputField.SetActive(false);
        }
        else
        {
            GameController.Instance.UIControllerInstance.objMovieSearch_InputField.SetActive(true);
            GameController.Instance.UIControllerInstance.MovieSearch_InputField.ActivateInputField();
        }
    }
    //function to show/hide search box and clear icon when search box is empty
    public void ShowHideMovieSearchBoxClearIcon()
    {
        // After updating the clear icon, MovieSearch rebuilds whichever of the movie, series or
        // episode lists strPanelHeading names.
        if (!string.IsNullOrEmpty(GameController.Instance.UIControllerInstance.MovieSearch_InputField.text))
        {
            GameController.Instance.UIControllerInstance.objMovieSearchBoxClear.SetActive(true);
        }
        else
        {
            GameController.Instance.UIControllerInstance.objMovieSearchBoxClear.SetActive(false);
        }
        MovieSearch();
    }

    //function to clearInputFeild when going to categories
    public void ClearInputFieldMovies()
    {
        GameController.Instance.UIControllerInstance.MovieSearch_InputField.text = null;
        GameController.Instance.UIControllerInstance.MovieSearch_InputField.ActivateInputField();
    }
    #endregion

    #region MovieSearch Grid

    public void ShowHideGridSearchBox()
    {
        // Grid counterpart of the other search toggles; emptying the field before hiding it means
        // the next SearchGrid pass shows the full category.
        if (GameObject.Find("InputFieldGrid"))
        {
            if (!string.IsNullOrEmpty(GameController.Instance.UIControllerInstance.Grid_InputField.text))
            {
                GameController.Instance.UIControllerInstance.Grid_InputField.text = null;
            }
            GameController.Instance.UIControllerInstance.objGrid_InputField.SetActive(false);
        }
        else
        {
            GameController.Instance.UIControllerInstance.objGrid_InputField.SetActive(true);
            GameController.Instance.UIControllerInstance.Grid_InputField.ActivateInputField();
        }
    }
    //function to show/hide search box and clear icon when search box is empty
    public void ShowHideGridSearchBoxClearIcon()
    {
        // Shows the clear icon only while text is present, then refilters the grid through
        // SearchGrid.
        if (!string.IsNullOrEmpty(GameController.Instance.UIControllerInstance.Grid_InputField.text))
        {
            GameController.Instance.UIControllerInstance.objGridSearchBoxClear.SetActive(true);
        }
        else
        {
            GameController.Instance.UIControllerInstance.objGridSearchBoxClear.SetActive(false);
        }
        StartCoroutine(SearchGrid());
    }

    //function to clearInputFeild when going to categories
    public void ClearInputFieldGrid()
    {
        GameController.Instance.UIControllerInstance.Grid_InputField.text = null;
        GameController.Instance.UIControllerInstance.Grid_InputField.ActivateInputField();
    }

    /// <summary>
    /// Filters the current category for the grid view. Movies are tried first, and the series list
    /// is used only when the category holds no movies. Matching ignores case and uses substring
    /// search, so "star" matches "Lone Star". With no text the full list is passed through. The
    /// result is handed to IPTVMovieInfinity and redrawn with Reload. All the work runs before the
    /// single yield, so it completes within the StartCoroutine call.
    /// </summary>
    IEnumerator SearchGrid()
    {
        if (GameController.Instance.CurrentCategories.availableChannel.Count > 0)
        {
            if (!string.IsNullOrEmpty(GameController.Instance.UIControllerInstance.Grid_InputField.text))
            {
                var filteredResults = GameController.Instance.CurrentCategories.availableChannel.Where(x => x.name.ToLower().Contains(GameController.Instance.UIControllerInstance.Grid_InputField.text.ToLower()));
                AvailableChannelMovie = filteredResults.ToList();
                SingletonMono<IPTVMovieInfinity>.instance.MoviesChannel = AvailableChannelMovie;
                if (AvailableChannelMovie.Count <= 0)
                {
                    GameController.Instance.UIControllerInstance.GridNorecordFound.gameObject.SetActive(true);
                }
                else
                {
                    GameController.Instance.UIControllerInstance.GridNorecordFound.gameObject.SetActive(false);
                }
            }
            else
            {
                // Empty search text passes the category's own list rather than a copy, so the grid
                // shares that list instance.
                SingletonMono<IPTVMovieInfinity>.instance.MoviesChannel = GameController.Instance.CurrentCategories.availableChannel;
                if (GameController.Instance.CurrentCategories.availableChannel.Count <= 0)
                {
                    GameController.Instance.UIControllerInstance.GridNorecordFound.gameObject.SetActive(true);
                }
                else
                {
                    GameController.Instance.UIControllerInstance.GridNorecordFound.gameObject.SetActive(false);
                }
            }
        }
        else if (GameController.Instance.CurrentCategories.availableChannel_Stream.Count > 0)
        {
            if (!string.IsNullOrEmpty(GameController.Instance.UIControllerInstance.Grid_InputField.text))
            {
                var filteredResults = GameController.Instance.CurrentCategories.availableChannel_Stream.Where(x => x.name.ToLower().Contains(GameController.Instance.UIControllerInstance.Grid_InputField.text.ToLower()));
                AvailableChannelSeries = filteredResults.ToList();
                SingletonMono<IPTVMovieInfinity>.instance.Series = AvailableChannelSeries;
                if (AvailableChannelSeries.Count <= 0)
                {
                    GameController.Instance.UIControllerInstance.GridNorecordFound.gameObject.SetActive(true);
                }
                else
                {
                    GameController.Instance.UIControllerInstance.GridNorecordFound.gameObject.SetActive(false);
                }
            }
            else
            {
                SingletonMono<IPTVMovieInfinity>.instance.Series = GameController.Instance.CurrentCategories.availableChannel_Stream;
                if (GameController.Instance.CurrentCategories.availableChannel_Stream.Count <= 0)
                {
                    GameController.Instance.UIControllerInstance.GridNorecordFound.gameObject.SetActive(true);
                }
                else
                {
                    GameController.Instance.UIControllerInstance.GridNorecordFound.gameObject.SetActive(false);
                }
            }
        }
        // Runs even when the category has neither movies nor series; the grid then reloads with
        // the data it already held.
        SingletonMono<IPTVMovieInfinity>.instance.Reload();
        yield return new WaitForSeconds(0f);
    }
    #endregion

    #region Search
    //function to call the create list method if user want to search any movies and serices from search box
    public void MovieSearch()
    {
        // Dispatches to the rebuild for the list currently shown. An empty or unknown heading does
        // nothing.
        if (strPanelHeading == "SERIES")
        {
            Call_CreateSeriesStreambyCategory();
        }
        else if (strPanelHeading == "MOVIES")
        {
            Call_CreateMovieListbyCategory();
        }
        else if (strPanelHeading == "EPISODE")
        {
            CallCreateEpisodeListPanel(true);
        }
    }
    #endregion

    #region MoivesPanel

    /// <summary>
    /// Handler for MovieInfoGetSuccesFully. Stopping all coroutines first keeps a category build
    /// that is still running from adding rows under the parent that is being cleared.
    /// </summary>
    public void OpenMovieInfoPanel()
    {
        StopAllCoroutines();
        for (int i = 0; i < MovieList_Parent_category.childCount; i++)
        {
            GameObject.Destroy(MovieList_Parent_category.GetChild(i).gameObject);
        }
        MovieListPanel.SetActive(false);
        MovieInfoPanel.SetActive(true);
    }

    /// <summary>
    /// Series twin of OpenMovieInfoPanel, raised by SeiesInfoGetSuccessFully; it clears the same
    /// shared category parent.
    /// </summary>
    public void OpenSeriesInfoPanel()
    {
        StopAllCoroutines();
        for (int i = 0; i < MovieList_Parent_category.childCount; i++)
        {
            GameObject.Destroy(MovieList_Parent_category.GetChild(i).gameObject);
        }
        MovieListPanel.SetActive(false);
        SeriesInfoPanel.SetActive(true);
    }

    /// <summary>
    /// If the grid is active, hiding the info panels reveals it again. Otherwise the movie category
    /// list is rebuilt; the loader started here is turned off by Call_CreateMovieListbyCategory
    /// when it takes its normal path.
    /// </summary>
    public void BackMovieListPanel()
    {
        if (GameObject.Find("MovieListGrid"))
        {
            SeriesInfoPanel.SetActive(false);
            MovieInfoPanel.SetActive(false);
            DashBoardPanel.SetActive(false);
        }
        else
        {
            Loader.Instance.LoaderActivation();
            Call_CreateMovieListbyCategory();
            MovieListPanel.SetActive(true);
            MovieInfoPanel.SetActive(false);
            SeriesInfoPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Series version of BackMovieListPanel. It additionally calls Loaderdeactivation itself after
    /// starting the rebuild.
    /// </summary>
    public void BackSeriesToMovieListPanel()
    {
        if (GameObject.Find("MovieListGrid"))
        {
            SeriesInfoPanel.SetActive(false);
            MovieInfoPanel.SetActive(false);
            DashBoardPanel.SetActive(false);
        }
        else
        {
            Loader.Instance.LoaderActivation();
            Call_CreateSeriesStreambyCategory();
            MovieListPanel.SetActive(true);
            MovieInfoPanel.SetActive(false);
            SeriesInfoPanel.SetActive(false);
            Loader.Instance.Loaderdeactivation(2f);
        }
    }

    /// <summary>
    /// Two-step back action: if the movie search box is open, the first press only clears and
    /// closes it. Otherwise it leaves to the dashboard, or back to the series info panel when an
    /// episode list is showing, clearing blnEpisode on the way.
    /// </summary>
    public void BackMovieListPanelToDeshBoard()
    {
        StopAllCoroutines();
        if (GameObject.Find("InputFieldMovie"))
        {
            if (!string.IsNullOrEmpty(GameController.Instance.UIControllerInstance.MovieSearch_InputField.text))
            {
                GameController.Instance.UIControllerInstance.MovieSearch_InputField.text = null;
            }
            GameController.Instance.UIControllerInstance.objMovieSearch_InputField.SetActive(false);
        }
        else
        {
            if (blnEpisode == false)
            {
                Loader.Instance.LoaderActivation();
                DashBoardPanel.SetActive(true);
                Loader.Instance.Loaderdeactivation(2f);
                MovieListPanel.SetActive(false);
            }
            else
            {
                blnEpisode = false;
                DashBoardPanel.SetActive(false);
                MovieInfoPanel.SetActive(false);
                MovieListPanel.SetActive(false);
                SeriesInfoPanel.SetActive(true);
            }
        }
    }
    #endregion

    #region Sort
    //function to ToggleImg to show which Toggle is on anf off
    public void SortDefault()
    {
        // Find sees only active objects, so the first of these four that is found decides which
        // sort setting is shown: category list, then channel list, then movie list, then grid.
        GameObject catergotyList = GameObject.Find("CategoryList");
        GameObject ChanelList = GameObject.Find("ChannelList");
        GameObject movieList = GameObject.Find("MovieList");
        GameObject movieListGrid = GameObject.Find("MovieListGrid");
        if (catergotyList)
        {
            // The selected option gets ToggleImg[0] and all others ToggleImg[1]. Categories have
            // no TopAdded case, matching SortTopAdded being hidden there. A stored value that
            // matches no case leaves the sprites as they were.
            if (GameController.Instance.CurrentUserData.SortData.SortChannelCategory == "Default")
            {
                imgDefault.sprite = ToggleImg[0];
                imgAtoZ.sprite = ToggleImg[1];
                imgZtoA.sprite = ToggleImg[1];
                imgTopAdded.sprite = ToggleImg[1];
            }
            else if (GameController.Instance.CurrentUserData.SortData.SortChannelCategory == "Ascending")
            {
                imgDefault.sprite = ToggleImg[1];
                imgAtoZ.sprite = ToggleImg[0];
                imgZtoA.sprite = ToggleImg[1];
                imgTopAdded.sprite = ToggleImg[1];
            }
            else if (GameController.Instance.CurrentUserData.SortData.SortChannelCategory == "Descending")
            {
                imgDefault.sprite = ToggleImg[1];
                imgAtoZ.sprite = ToggleImg[1];
                imgZtoA.sprite = ToggleImg[0];
                imgTopAdded.sprite = ToggleImg[1];
            }
        }
        else if (ChanelList)
        {
            if (GameController.Instance.CurrentUserData.SortData.SortChannels == "Default")
            {
                imgDefault.sprite = ToggleImg[0];
                imgAtoZ.sprite = ToggleImg[1];
                imgZtoA.sprite = ToggleImg[1];
                imgTopAdded.sprite = ToggleImg[1];
            }
            else if (GameController.Instance.CurrentUserData.SortData.SortChannels == "Ascending")
            {
                imgDefault.sprite = ToggleImg[1];
                imgAtoZ.sprite = ToggleImg[0];
                imgZtoA.sprite = ToggleImg[1];
                imgTopAdded.sprite = ToggleImg[1];
            }
            else if (GameController.Instance.CurrentUserData.SortData.SortChannels == "Descending")
            {
                imgDefault.sprite = ToggleImg[1];
                imgAtoZ.sprite = ToggleImg[1];
                imgZtoA.sprite = ToggleImg[0];
                imgTopAdded.sprite = ToggleImg[1];
            }
            else if (GameController.Instance.CurrentUserData.SortData.SortChannels == "TopAdded")
            {
                imgDefault.sprite = ToggleImg[1];
                imgAtoZ.sprite = ToggleImg[1];
                imgZtoA.sprite = ToggleImg[1];
                imgTopAdded.sprite = ToggleImg[0];
            }
        }
        else if (movieList)
        {
            // Movies, series and episodes share the MovieList panel, so strPanelHeading picks
            // which stored setting to reflect.
            if (strPanelHeading == "MOVIES")
            {
                if (GameController.Instance.CurrentUserData.SortData.SortMovies == "Default")
                {
                    imgDefault.sprite = ToggleImg[0];
                    imgAtoZ.sprite = ToggleImg[1];
                    imgZtoA.sprite = ToggleImg[1];
                    imgTopAdded.sprite = ToggleImg[1];
                }
                else if (GameController.Instance.CurrentUserData.SortData.SortMovies == "Ascending")
                {
                    imgDefault.sprite = ToggleImg[1];
                    imgAtoZ.sprite = ToggleImg[0];
                    imgZtoA.sprite = ToggleImg[1];
                    imgTopAdded.sprite = ToggleImg[1];
                }
                else if (GameController.Instance.CurrentUserData.SortData.SortMovies == "Descending")
                {
                    imgDefault.sprite = ToggleImg[1];
                    imgAtoZ.sprite = ToggleImg[1];
                    imgZtoA.sprite = ToggleImg[0];
                    imgTopAdded.sprite = ToggleImg[1];
                }
                else if (GameController.Instance.CurrentUserData.SortData.SortMovies == "TopAdded")
                {
                    imgDefault.sprite = ToggleImg[1];
                    imgAtoZ.sprite = ToggleImg[1];
                    imgZtoA.sprite = ToggleImg[1];
                    imgTopAdded.sprite = ToggleImg[0];
                }
            }
            else if (strPanelHeading == "SERIES")
            {
                if (GameController.Instance.CurrentUserData.SortData.SortSeries == "Default")
                {
                    imgDefault.sprite = ToggleImg[0];
                    imgAtoZ.sprite = ToggleImg[1];
                    imgZtoA.sprite = ToggleImg[1];
                    imgTopAdded.sprite = ToggleImg[1];
                }
                else if (GameController.Instance.CurrentUserData.SortData.SortSeries == "Ascending")
                {
                    imgDefault.sprite = ToggleImg[1];
                    imgAtoZ.sprite = ToggleImg[0];
                    imgZtoA.sprite = ToggleImg[1];
                    imgTopAdded.sprite = ToggleImg[1];
                }
                else if (GameController.Instance.CurrentUserData.SortData.SortSeries == "Descending")
                {
                    imgDefault.sprite = ToggleImg[1];
                    imgAtoZ.sprite = ToggleImg[1];
                    imgZtoA.sprite = ToggleImg[0];
                    imgTopAdded.sprite = ToggleImg[1];
                }
                else if (GameController.Instance.CurrentUserData.SortData.SortSeries == "TopAdded")
                {
                    imgDefault.sprite = ToggleImg[1];
                    imgAtoZ.sprite = ToggleImg[1];
                    imgZtoA.sprite = ToggleImg[1];
                    imgTopAdded.sprite = ToggleImg[0];
                }
            }
            else if (strPanelHeading == "EPISODE")
            {
                if (GameController.Instance.CurrentUserData.SortData.SortEpisode == "Default")
                {
                    imgDefault.sprite = ToggleImg[0];
                    imgAtoZ.sprite = ToggleImg[1];
                    imgZtoA.sprite = ToggleImg[1];
                    imgTopAdded.sprite = ToggleImg[1];
                }
                else if (GameController.Instance.CurrentUserData.SortData.SortEpisode == "Ascending")
                {
                    imgDefault.sprite = ToggleImg[1];
                    imgAtoZ.sprite = ToggleImg[0];
                    imgZtoA.sprite = ToggleImg[1];
                    imgTopAdded.sprite = ToggleImg[1];
                }
                else if (GameController.Instance.CurrentUserData.SortData.SortEpisode == "Descending")
                {
                    imgDefault.sprite = ToggleImg[1];
                    imgAtoZ.sprite = ToggleImg[1];
                    imgZtoA.sprite = ToggleImg[0];
                    imgTopAdded.sprite = ToggleImg[1];
                }
                else if (GameController.Instance.CurrentUserData.SortData.SortEpisode == "TopAdded")
                {
                    imgDefault.sprite = ToggleImg[1];
                    imgAtoZ.sprite = ToggleImg[1];
                    imgZtoA.sprite = ToggleImg[1];
                    imgTopAdded.sprite = ToggleImg[0];
                }
            }
        }
        else if (movieListGrid)
        {
            if (strPanelHeading == "MOVIES")
            {
                if (GameController.Instance.CurrentUserData.SortData.SortMovieGrid == "Default")
                {
                    imgDefault.sprite = ToggleImg[0];
                    imgAtoZ.sprite = ToggleImg[1];
                    imgZtoA.sprite = ToggleImg[1];
                    imgTopAdded.sprite = ToggleImg[1];
                }
                else if (GameController.Instance.CurrentUserData.SortData.SortMovieGrid == "Ascending")
                {
                    imgDefault.sprite = ToggleImg[1];
                    imgAtoZ.sprite = ToggleImg[0];
                    imgZtoA.sprite = ToggleImg[1];
                    imgTopAdded.sprite = ToggleImg[1];
                }
                else if (GameController.Instance.CurrentUserData.SortData.SortMovieGrid == "Descending")
                {
                    imgDefault.sprite = ToggleImg[1];
                    imgAtoZ.sprite = ToggleImg[1];
                    imgZtoA.sprite = ToggleImg[0];
                    imgTopAdded.sprite = ToggleImg[1];
                }
                else if (GameController.Instance.CurrentUserData.SortData.SortMovieGrid == "TopAdded")
                {
                    imgDefault.sprite = ToggleImg[1];
                    imgAtoZ.sprite = ToggleImg[1];
                    imgZtoA.sprite = ToggleImg[1];
                    imgTopAdded.sprite = ToggleImg[0];
                }
            }
            else if (strPanelHeading == "SERIES")
            {
                if (GameController.Instance.CurrentUserData.SortData.SortSeriesgrid == "Default")
                {
                    imgDefault.sprite = ToggleImg[0];
                    imgAtoZ.sprite = ToggleImg[1];
                    imgZtoA.sprite = ToggleImg[1];
                    imgTopAdded.sprite = ToggleImg[1];
                }
                else if (GameController.Instance.CurrentUserData.SortData.SortSeriesgrid == "Ascending")
                {
                    imgDefault.sprite = ToggleImg[1];
                    imgAtoZ.sprite = ToggleImg[0];
                    imgZtoA.sprite = ToggleImg[1];
                    imgTopAdded.sprite = ToggleImg[1];
                }
                else if (GameController.Instance.CurrentUserData.SortData.SortSeriesgrid == "Descending")
                {
                    imgDefault.sprite = ToggleImg[1];
                    imgAtoZ.sprite = ToggleImg[1];
                    imgZtoA.sprite = ToggleImg[0];
                    imgTopAdded.sprite = ToggleImg[1];
                }
                else if (GameController.Instance.CurrentUserData.SortData.SortSeriesgrid == "TopAdded")
                {
                    imgDefault.sprite = ToggleImg[1];
                    imgAtoZ.sprite = ToggleImg[1];
                    imgZtoA.sprite = ToggleImg[1];
                    imgTopAdded.sprite = ToggleImg[0];
                }
            }
        }
    }
    /// <summary>
    /// Applies a sort choice to whichever list screen is active, using the same order of Find
    /// checks as SortDefault. Each branch updates the in-memory setting, writes the same field into
    /// the stored user dictionary, saves it and rebuilds the list. Only one branch runs per call.
    /// </summary>
    public void SortCategoryChannelsMoviesSeries(string strSortingType)
    {
        GameObject catergotyList = GameObject.Find("CategoryList");
        GameObject ChanelList = GameObject.Find("ChannelList");
        GameObject movieList = GameObject.Find("MovieList");
        GameObject movieListGrid = GameObject.Find("MovieListGrid");
        if (catergotyList)
        {
            GameController.Instance.CurrentUserData.SortData.SortChannelCategory = strSortingType;
            Dictionary<string, USERDATA> dictdata = DataHandler.GetUsersdata();
            // Stored entries are keyed by username followed directly by server url, so user "ann"
            // on "host" uses key "annhost". The Dictionary indexer throws KeyNotFoundException if
            // that entry is not stored.
            dictdata[GameController.Instance.CurrentUserData.user_info.username + GameController.Instance.CurrentUserData.server_info.url].SortData.SortChannelCategory = strSortingType;
            DataHandler.SaveUsersdata(dictdata);
            // The category sort is applied by rebuilding the live category list, the only stream
            // type whose categories are reordered.
            OpenCatergotyListPanel("Live_Stream");
        }
        else if (ChanelList)
        {
            GameController.Instance.CurrentUserData.SortData.SortChannels = strSortingType;
            Dictionary<string, USERDATA> dictdata = DataHandler.GetUsersdata();
            dictdata[GameController.Instance.CurrentUserData.user_info.username + GameController.Instance.CurrentUserData.server_info.url].SortData.SortChannels = strSortingType;
            DataHandler.SaveUsersdata(dictdata);
            // Passes CurrentCategories itself, which the non-default sorts in CreateChannelList
            // read from.
            OpenChannelListPanel(GameController.Instance.CurrentCategories);
        }
        else if (movieList)
        {
            if (strPanelHeading == "MOVIES")
            {
                GameController.Instance.CurrentUserData.SortData.SortMovies = strSortingType;
                Dictionary<string, USERDATA> dictdata = DataHandler.GetUsersdata();
                dictdata[GameController.Instance.CurrentUserData.user_info.username + GameController.Instance.CurrentUserData.server_info.url].SortData.SortMovies = strSortingType;
                DataHandler.SaveUsersdata(dictdata);
                Call_CreateMovieListbyCategory();
            }
            else if (strPanelHeading == "SERIES")
            {
                GameController.Instance.CurrentUserData.SortData.SortSeries = strSortingType;
                Dictionary<string, USERDATA> dictdata = DataHandler.GetUsersdata();
                dictdata[GameController.Instance.CurrentUserData.user_info.username + GameController.Instance.CurrentUserData.server_info.url].SortData.SortSeries = strSortingType;
                DataHandler.SaveUsersdata(dictdata);
                Call_CreateSeriesStreambyCategory();
            }
            else if (strPanelHeading == "EPISODE")
            {
                GameController.Instance.CurrentUserData.SortData.SortEpisode = strSortingType;
                Dictionary<string, USERDATA> dictdata = DataHandler.GetUsersdata();
                dictdata[GameController.Instance.CurrentUserData.user_info.username + GameController.Instance.CurrentUserData.server_info.url].SortData.SortEpisode = strSortingType;
                DataHandler.SaveUsersdata(dictdata);
                CallCreateEpisodeListPanel(true);
            }
        }
        else if (movieListGrid)
        {
            if (strPanelHeading == "MOVIES")
            {
                GameController.Instance.CurrentUserData.SortData.SortMovieGrid = strSortingType;
                Dictionary<string, USERDATA> dictdata = DataHandler.GetUsersdata();
                dictdata[GameController.Instance.CurrentUserData.user_info.username + GameController.Instance.CurrentUserData.server_info.url].SortData.SortMovieGrid = strSortingType;
                DataHandler.SaveUsersdata(dictdata);
                // Grid sorts reorder CurrentCategories and reload the grid component instead of
                // rebuilding row objects.
                StartCoroutine(SortMovieGrid());
            }
            else if (strPanelHeading == "SERIES")
            {
                GameController.Instance.CurrentUserData.SortData.SortSeriesgrid = strSortingType;
                Dictionary<string, USERDATA> dictdata = DataHandler.GetUsersdata();
                dictdata[GameController.Instance.CurrentUserData.user_info.username + GameController.Instance.CurrentUserData.server_info.url].SortData.SortSeriesgrid = strSortingType;
                DataHandler.SaveUsersdata(dictdata);
                StartCoroutine(SortSeriesGrid());
            }
        }
    }

    /// <summary>
    /// Hides the top-added option while the category list is showing, since category sorting has no
    /// such case.
    /// </summary>
    public void ShowHideTopAdded()
    {
        GameObject CategoryList = GameObject.Find("CategoryList");
        if (CategoryList)
        {
            SortTopAdded.SetActive(false);
        }
        else
        {
            SortTopAdded.SetActive(true);
        }
    }
    #endregion

    #region UpdationCheck
    /// <summary>
    /// Starts the channel refresh, the guide refresh, or both. When channels are not refreshed,
    /// IsUpdationCompleted is set at once so that UpdateEpg, which waits for that flag, is not held
    /// back.
    /// </summary>
    public void CheckUpdation(bool blnUpdateChanel, bool blnUpdateEpg)
    {
        if (blnUpdateChanel)
        {
            StartCoroutine(UpdateLive());
        }
        else
        {
            GameController.Instance.IsUpdationCompleted = true;
        }
        if (blnUpdateEpg)
        {
            StartCoroutine(UpdateEpg());
        }
    }
    #endregion

    #region ChanelList
    //function to call the open catergoty list according to updation check is 1 or 2 
    public void OpenCatergotyListPanel(string streamType)
    {
        // Daily auto-update gate, repeated in the other list entry points. It fires only when at
        // least one whole day has passed since the stored ChannelAutoUpdate time: stored 09:00 and
        // now 10:00 the next day gives 25 hours, so Days is 1; now 08:00 gives 23 hours, so Days
        // is 0. Both preferences at 0 refresh channels, and the guide too if EPGDATA.bin exists.
        // DateTime.Parse throws on an empty or unreadable stored string.
        if ((PlayerPrefs.GetInt("PlayerAutoUpdateEpg") == 0 && PlayerPrefs.GetInt("PlayerChannelAutoUpdate") == 0) && (DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("ChannelAutoUpdate"))).Days >= 1)
        {
            if (System.IO.File.Exists(Application.persistentDataPath + "/EPGDATA.bin"))
            {
                CheckUpdation(true, true);
                return;
            }
            else
            {
                CheckUpdation(true, false);
                return;
            }
        }
        // Guide preference 1 with channel preference 0 refreshes channels only.
        if ((PlayerPrefs.GetInt("PlayerAutoUpdateEpg") == 1 && PlayerPrefs.GetInt("PlayerChannelAutoUpdate") == 0) && (DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("ChannelAutoUpdate"))).Days >= 1)
        {
            CheckUpdation(true, false);
            return;
        }
        // Guide preference 0 with channel preference 1 refreshes only the guide, and only when a
        // guide file is already saved. With both preferences at 1 no refresh starts here.
        if (File.Exists(Application.persistentDataPath + "/EPGDATA.bin"))
        {
            if ((PlayerPrefs.GetInt("PlayerAutoUpdateEpg") == 0 && PlayerPrefs.GetInt("PlayerChannelAutoUpdate") == 1) && (DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("ChannelAutoUpdate"))).Days >= 1)
            {
                CheckUpdation(false, true);
                return;
            }
        }
        // Normal path, reached only when no refresh started; each refresh branch returns without
        // building the list.
        Loader.Instance.LoaderActivation();
        StartCoroutine(CreateCatergotyList(streamType));
    }

    //function to update live
    public IEnumerator UpdateLive()
    {
        GameController.Instance.UpdateMovieLiveSeries();
        yield return new WaitForSeconds(0f);
    }
    //function to update Epg
    public IEnumerator UpdateEpg()
    {
        while (!GameController.Instance.IsUpdationCompleted)
        {
            yield return null;
        }
        StartCoroutine(GameController.Instance.APIhandlerInstance.Epg());
    }

    // function to create scroll view of category screen and enable or disable movie panel and all other category panel according to stream type
    IEnumerator CreateCatergotyList(string streamType)
    {
        for (int i = 0; i < ChannelList_Parent.childCount; i++)
        {
            GameObject.Destroy(ChannelList_Parent.GetChild(i).gameObject);
        }
        DashBoardPanel.SetActive(false);
        CatergoryListPanel.SetActive(true);

        if (streamType == "Live_Stream")
        {
            // "Default" swaps in Default_categories_LiveStream as the list; the other orders sort
            // the current list and store the result. An unrecognised value keeps the current
            // order.
            if (GameController.Instance.CurrentUserData.SortData.SortChannelCategory == "Default")
            {
                GameController.Instance.CurrentUserChannels.categories_LiveStream = GameController.Instance.Default_categories_LiveStream;
            }
            else if (GameController.Instance.CurrentUserData.SortData.SortChannelCategory == "Ascending")
            {
                GameController.Instance.CurrentUserChannels.categories_LiveStream = GameController.Instance.CurrentUserChannels.categories_LiveStream.OrderBy(o => o.category_name).ToList();
            }
            else if (GameController.Instance.CurrentUserData.SortData.SortChannelCategory == "Descending")
            {
                GameController.Instance.CurrentUserChannels.categories_LiveStream = GameController.Instance.CurrentUserChannels.categories_LiveStream.OrderByDescending(o => o.category_name).ToList();
            }
            GetComponent<UIController>().SetChannelListHeading(GameController.Instance.LiveTvHeading);
            if (GameController.Instance.CurrentUserChannels.available_channels_LiveStream.Count == 0)
            {
                channel_Text.SetActive(true);
            }
            else
            {
                channel_Text.SetActive(false);
            }
            // Live categories with no channels get no row; each row is added in its own frame.
            for (int i = 0; i < GameController.Instance.CurrentUserChannels.categories_LiveStream.Count; i++)
            {
                if (GameController.Instance.CurrentUserChannels.categories_LiveStream[i].availableChannel.Count > 0)
                {
                    GameObject itemObj = GameObject.Instantiate<GameObject>(ChannelTemplate, ChannelList_Parent);
                    itemObj.transform.localScale = Vector3.one;
                    itemObj.GetComponent<Categorys>().Init(GameController.Instance.CurrentUserChannels.categories_LiveStream[i].category_name,
                        GameController.Instance.CurrentUserChannels.categories_LiveStream[i].availableChannel.Count.ToString(),
                        GameController.Instance.CurrentUserChannels.categories_LiveStream[i],
                        "Live");
                    yield return true;
                }
            }
        }
        else if (streamType == "Movie_Stream")
        {
            // categoryIndex indexes categories_Movie, offset by the two fixed rows: i = 2 uses
            // categoryIndex = 0. With 5 categories the loop runs 7 times.
            categoryIndex = 0;
            GetComponent<UIController>().SetChannelListHeading("MOVIES");
            for (int i = 0; i < GameController.Instance.CurrentUserChannels.categories_Movie.Count + 2; i++)
            {
                if (i == 0)
                {
                    GameObject itemObj = GameObject.Instantiate<GameObject>(ChannelTemplate, ChannelList_Parent);
                    itemObj.transform.localScale = Vector3.one;
                    // Fixed first row: "ALL", with the count of every movie and no category
                    // object.
                    itemObj.GetComponent<Categorys>().Init("ALL",
                        GameController.Instance.CurrentUserChannels.available_channele_Movie.Count.ToString(), null, "Movie");
                    yield return true;
                }
                else if (i == 1)
                {
                    GameObject itemObj = GameObject.Instantiate<GameObject>(ChannelTemplate, ChannelList_Parent);
                    itemObj.transform.localScale = Vector3.one;
                    // Fixed second row: "FAVOURITES", always shown with the literal count "0".
                    itemObj.GetComponent<Categorys>().Init("FAVOURITES", "0", null, "Movie");
                    yield return true;
                }
                else
                {
                    // Empty movie categories get no row, but categoryIndex still advances so the
                    // next category is read correctly.
                    if (GameController.Instance.CurrentUserChannels.categories_Movie[categoryIndex].availableChannel.Count > 0)
                    {
                        GameObject itemObj = GameObject.Instantiate<GameObject>(ChannelTemplate, ChannelList_Parent);
                        itemObj.transform.localScale = Vector3.one;
                        itemObj.GetComponent<Categorys>().Init(GameController.Instance.CurrentUserChannels.categories_Movie[categoryIndex].category_name,
                            GameController.Instance.CurrentUserChannels.categories_Movie[categoryIndex].availableChannel.Count.ToString(),
                            GameController.Instance.CurrentUserChannels.categories_Movie[categoryIndex],
                            "Movie");
                    }
                    categoryIndex++;
                    yield return true;
                }
            }
        }
        else if (streamType == "Series_Stream")
        {
            categoryIndex = 0;
            GetComponent<UIController>().SetChannelListHeading("SERIES");
            for (int i = 0; i < GameController.Instance.CurrentUserChannels.categories_SeriesStream.Count + 2; i++)
            {
                if (i == 0)
                {
                    GameObject itemObj = GameObject.Instantiate<GameObject>(ChannelTemplate, ChannelList_Parent);
                    itemObj.transform.localScale = Vector3.one;
                    // Series rows pass null as the type argument where movie rows pass "Movie".
                    itemObj.GetComponent<Categorys>().Init("ALL",
                        GameController.Instance.CurrentUserChannels.available_channels_SeriesStream.Count.ToString(), null,
                        null);
                    yield return true;
                }
                else if (i == 1)
                {
                    GameObject itemObj = GameObject.Instantiate<GameObject>(ChannelTemplate, ChannelList_Parent);
                    itemObj.transform.localScale = Vector3.one;
                    itemObj.GetComponent<Categorys>().Init("FAVOURITES", "0", null, null);
                    yield return true;
                }
                else
                {
                    // Unlike the movie branch, every series category gets a row, including ones
                    // with no series.
                    GameObject itemObj = GameObject.Instantiate<GameObject>(ChannelTemplate, ChannelList_Parent);
                    itemObj.transform.localScale = Vector3.one;
                    itemObj.GetComponent<Categorys>().Init(GameController.Instance.CurrentUserChannels.categories_SeriesStream[categoryIndex].category_name,
                   GameController.Instance.CurrentUserChannels.categories_SeriesStream[categoryIndex].availableChannel_Stream.Count.ToString(),
                   GameController.Instance.CurrentUserChannels.categories_SeriesStream[categoryIndex],
                   null);
                    categoryIndex++;
                    yield return true;
                }
            }
        }
        Loader.Instance.Loaderdeactivation();
    }
    #endregion

    #region ChannelListPanel
    //function  to open channel list panel from category panel 
    public void OpenChannelListPanel(Categories catergory)
    {
        Loader.Instance.LoaderActivation();
        StartCoroutine(CreateChannelList(catergory));
    }

    //function  to create the scroll view of channel list panel
    IEnumerator CreateChannelList(Categories catergory)
    {
        for (int i = 0; i < ChannelListing_Parent.childCount; i++)
        {
            GameObject.Destroy(ChannelListing_Parent.GetChild(i).gameObject);
        }
        CatergoryListPanel.SetActive(false);
        ChannelListPanel.SetActive(true);
        if (catergory == null)
        {
            GetComponent<UIController>().SetLiveChannelHeading("ALL");
        }
        else
        {
            GetComponent<UIController>().SetLiveChannelHeading("<size=50>" + GameController.Instance.LiveTvHeading + " |</size> " + GameController.Instance.CurrentCategories.category_name);
        }
        // "Default" replaces the argument's list with Default_availableChannel. The other orders
        // sort CurrentCategories' list and store the result in the argument, so callers pass
        // CurrentCategories itself. An unrecognised value leaves the list as it is.
        // The "ALL" view has no category and lists every live channel unsorted.
        if (catergory != null)
        {
            if (GameController.Instance.CurrentUserData.SortData.SortChannels == "Default")
            {
                catergory.availableChannel = GameController.Instance.Default_availableChannel;
            }
            else if (GameController.Instance.CurrentUserData.SortData.SortChannels == "Ascending")
            {
                catergory.availableChannel = GameController.Instance.CurrentCategories.availableChannel.OrderBy(o => o.name).ToList();
            }
            else if (GameController.Instance.CurrentUserData.SortData.SortChannels == "Descending")
            {
                catergory.availableChannel = GameController.Instance.CurrentCategories.availableChannel.OrderByDescending(o => o.name).ToList();
            }
            else if (GameController.Instance.CurrentUserData.SortData.SortChannels == "TopAdded")
            {
                catergory.availableChannel = GameController.Instance.CurrentCategories.availableChannel.OrderByDescending(o => o.added).ToList();
            }
        }
        if (catergory != null)
        {
            if (!string.IsNullOrEmpty(GameController.Instance.UIControllerInstance.ChannelSearch_InputField.text))
            {
                var filteredResults = catergory.availableChannel.Where(x => x.name.ToLower().Contains(GameController.Instance.UIControllerInstance.ChannelSearch_InputField.text.ToLower()));
                AvailableChannelLive = filteredResults.ToList();
                if (AvailableChannelLive.Count == 0)
                {
                    channelList_Text.SetActive(true);
                }
                else
                {
                    channelList_Text.SetActive(false);
                }
                // Yields when i is a multiple of 100, that is after rows 1, 101, 201 and so on;
                // 250 matches take three frames to add.
                for (int i = 0; i < AvailableChannelLive.Count; i++)
                {
                    GameObject itemObj = GameObject.Instantiate<GameObject>(ChannelLISTTemplate, ChannelListing_Parent);
                    itemObj.transform.localScale = Vector3.one;
                    itemObj.GetComponent<CateegoryTemplate>().Init(AvailableChannelLive[i], "LIVE");
                    if (i % 100 == 0)
                        yield return true;
                }
            }
            else
            {
                if (catergory.availableChannel.Count == 0)
                {
                    channelList_Text.SetActive(true);
                }
                else
                {
                    channelList_Text.SetActive(false);
                }
                for (int i = 0; i < catergory.availableChannel.Count; i++)
                {
                    GameObject itemObj = GameObject.Instantiate<GameObject>(ChannelLISTTemplate, ChannelListing_Parent);
                    itemObj.transform.localScale = Vector3.one;
                    itemObj.GetComponent<CateegoryTemplate>().Init(catergory.availableChannel[i], "LIVE");
                    // wait after every 100 files
                    if (i % 100 == 0)
                        yield return true;
                }
            }
        }
        else
        {
            // ALL view: the search text is not applied here, and the yield comes every 50 rows
            // instead of every 100.
            if (GameController.Instance.CurrentUserChannels.available_channels_LiveStream.Count == 0)
            {
                channelList_Text.SetActive(true);
            }
            else
            {
                channelList_Text.SetActive(false);
            }
            for (int i = 0; i < GameController.Instance.CurrentUserChannels.available_channels_LiveStream.Count; i++)
            {
                GameObject itemObj = GameObject.Instantiate<GameObject>(ChannelLISTTemplate, ChannelListing_Parent);
                itemObj.transform.localScale = Vector3.one;
                itemObj.GetComponent<CateegoryTemplate>().Init(GameController.Instance.CurrentUserChannels.available_channels_LiveStream[i], "LIVE");
                // wait after every 50 files
                if (i % 50 == 0)
                    yield return true;
            }
        }
        Loader.Instance.Loaderdeactivation();
    }
    #endregion

    #region MovieList
    //function to open movie list panel from category panel
    public void OpenMovieListPanel(Categories catergory, IPTVScroolView_MovieCategory iptv, TypeOfChannels typeOfChannels)
    {
        DashBoardPanel.SetActive(false);
        if (typeOfChannels == TypeOfChannels.MOVIE)
        {
            if (!string.IsNullOrEmpty(GameController.Instance.UIControllerInstance.MovieSearch_InputField.text))
            {
                iptv.Init(AvailableChannelMovie.ToArray());
                iptv.OnItemCountChangeRequested(AvailableChannelMovie.Count);
            }
            else
            {
                iptv.Init(catergory.availableChannel.ToArray());
                iptv.OnItemCountChangeRequested(catergory.availableChannel.Count);
            }
        }
        else if (typeOfChannels == TypeOfChannels.SERIES)
        {
            if (!string.IsNullOrEmpty(GameController.Instance.UIControllerInstance.MovieSearch_InputField.text))
            {
                iptv.Init(AvailableChannelSeries.ToArray());
                iptv.OnItemCountChangeRequested(AvailableChannelSeries.Count);
            }
            else
            {
                iptv.Init(catergory.availableChannel_Stream.ToArray());
                iptv.OnItemCountChangeRequested(catergory.availableChannel_Stream.Count);
            }
        }
        else
        {
            if (!string.IsNullOrEmpty(GameController.Instance.UIControllerInstance.MovieSearch_InputField.text))
            {
                iptv.Init(AavailableChannelEpisode.ToArray());
                iptv.OnItemCountChangeRequested(AavailableChannelEpisode.Count);
            }
            else
            {
                iptv.Init(catergory.availableEpisode.ToArray());
                iptv.OnItemCountChangeRequested(catergory.availableEpisode.Count);
            }
        }
    }
    #region MovieCatergory

    //function to call the function CreateMovieListbyCategory according to updation check is 1 or 2 
    public void Call_CreateMovieListbyCategory()
    {
        if ((PlayerPrefs.GetInt("PlayerAutoUpdateEpg") == 0 && PlayerPrefs.GetInt("PlayerChannelAutoUpdate") == 0) && (DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("ChannelAutoUpdate"))).Days >= 1)
        {
            if (System.IO.File.Exists(Application.persistentDataPath + "/EPGDATA.bin"))
            {
                CheckUpdation(true, true);
                return;
            }
            else
            {
                CheckUpdation(true, false);
                return;
            }
        }
        if ((PlayerPrefs.GetInt("PlayerAutoUpdateEpg") == 1 && PlayerPrefs.GetInt("PlayerChannelAutoUpdate") == 0) && (DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("ChannelAutoUpdate"))).Days >= 1)
        {
            CheckUpdation(true, false);
            return;
        }
        if (File.Exists(Application.persistentDataPath + "/EPGDATA.bin"))
        {
            if ((PlayerPrefs.GetInt("PlayerAutoUpdateEpg") == 0 && PlayerPrefs.GetInt("PlayerChannelAutoUpdate") == 1) && (DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("ChannelAutoUpdate"))).Days >= 1)
            {
                CheckUpdation(false, true);
                return;
            }
        }
        strPanelHeading = "MOVIES";
        DashBoardPanel.SetActive(false);
        GetComponent<UIController>().SetMovieChannelheading(GameController.Instance.MoviesHeading);

        for (int i = 0; i < MovieList_Parent_category.childCount; i++)
        {
            GameObject.Destroy(MovieList_Parent_category.GetChild(i).gameObject);
        }
        MovieListPanel.SetActive(true);
        StartCoroutine(CreateMovieListbyCategory());
        Loader.Instance.Loaderdeactivation(4f);
    }
    //function to create list of movies according to categories
    public IEnumerator CreateMovieListbyCategory()
    {
        bool blnFound = false;
        yield return new WaitForSeconds(.5f);
        if (GameController.Instance.CurrentUserData.SortData.SortMovies == "Default")
        {
            for (int i = 0; i < GameController.Instance.CurrentUserChannels.categories_Movie.Count; i++)
            {
                GameController.Instance.CurrentUserChannels.categories_Movie[i].availableChannel = GameController.Instance.CurrentUserChannels.categories_Movie[i].availableChannel.OrderBy(o => o.stream_id).ToList();
            }
        }
        else if (GameController.Instance.CurrentUserData.SortData.SortMovies == "Ascending")
        {
            for (int i = 0; i < GameController.Instance.CurrentUserChannels.categories_Movie.Count; i++)
            {
                GameController.Instance.CurrentUserChannels.categories_Movie[i].availableChannel = GameController.Instance.CurrentUserChannels.categories_Movie[i].availableChannel.OrderBy(o => o.name).ToList();
            }
        }
        else if (GameController.Instance.CurrentUserData.SortData.SortMovies == "Descending")
        {
            for (int i = 0; i < GameController.Instance.CurrentUserChannels.categories_Movie.Count; i++)
            {
                GameController.Instance.CurrentUserChannels.categories_Movie[i].availableChannel = GameController.Instance.CurrentUserChannels.categories_Movie[i].availableChannel.OrderByDescending(o => o.name).ToList();
            }
        }
        else if (GameController.Instance.CurrentUserData.SortData.SortMovies == "TopAdded")
        {
            for (int i = 0; i < GameController.Instance.CurrentUserChannels.categories_Movie.Count; i++)
            {
                GameController.Instance.CurrentUserChannels.categories_Movie[i].availableChannel = GameController.Instance.CurrentUserChannels.categories_Movie[i].availableChannel.OrderByDescending(o => o.added).ToList();
            }
        }
        for (int i = 0; i < GameController.Instance.CurrentUserChannels.categories_Movie.Count; i++)
        {
            if (!string.IsNullOrEmpty(GameController.Instance.UIControllerInstance.MovieSearch_InputField.text))
            {
                // The filter only decides whether the category gets a row; Init_Movie still
                // receives the whole category, and OpenMovieListPanel later picks the filtered
                // list through the search text.
                var filteredResults = GameController.Instance.CurrentUserChannels.categories_Movie[i].availableChannel.Where(x => x.name.ToLower().Contains(GameController.Instance.UIControllerInstance.MovieSearch_InputField.text.ToLower()));
                AvailableChannelMovie = filteredResults.ToList();
                if (AvailableChannelMovie.Count > 0)
                {
                    blnFound = true;
                    GameObject itemObj = GameObject.Instantiate<GameObject>(MovieListTemplate_category, MovieList_Parent_category);
                    itemObj.GetComponent<movieCategory>().Init_Movie(GameController.Instance.CurrentUserChannels.categories_Movie[i]);
                }
            }
            else
            {
                if (GameController.Instance.CurrentUserChannels.categories_Movie[i].availableChannel.Count > 0)
                {
                    blnFound = true;
                    GameObject itemObj = GameObject.Instantiate<GameObject>(MovieListTemplate_category, MovieList_Parent_category);
                    itemObj.GetComponent<movieCategory>().Init_Movie(GameController.Instance.CurrentUserChannels.categories_Movie[i]);
                }
            }
            // blnFound never resets inside the loop, so once any row has been added the empty
            // label stays hidden for the rest of the pass.
            if (blnFound)
            {
                MovieListCategory_Text.SetActive(false);
            }
            else
            {
                MovieListCategory_Text.SetActive(true);
            }
            // One frame per category, so with 30 categories the rows appear over 30 frames after
            // the initial half-second wait.
            yield return new WaitForSeconds(0);
        }
    }
    #endregion

    #region GetSeriesInfo

    //function to call the function CreateSeriesStreambyCategory according to updation check is 1 or 2 
    public void Call_CreateSeriesStreambyCategory()
    {
        if ((PlayerPrefs.GetInt("PlayerAutoUpdateEpg") == 0 && PlayerPrefs.GetInt("PlayerChannelAutoUpdate") == 0) && (DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("ChannelAutoUpdate"))).Days >= 1)
        {
            if (System.IO.File.Exists(Application.persistentDataPath + "/EPGDATA.bin"))
            {
                CheckUpdation(true, true);
                return;
            }
            else
            {
                CheckUpdation(true, false);
                return;
            }
        }
        if ((PlayerPrefs.GetInt("PlayerAutoUpdateEpg") == 1 && PlayerPrefs.GetInt("PlayerChannelAutoUpdate") == 0) && (DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("ChannelAutoUpdate"))).Days >= 1)
        {
            CheckUpdation(true, false);
            return;
        }
        if (File.Exists(Application.persistentDataPath + "/EPGDATA.bin"))
        {
            if ((PlayerPrefs.GetInt("PlayerAutoUpdateEpg") == 0 && PlayerPrefs.GetInt("PlayerChannelAutoUpdate") == 1) && (DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("ChannelAutoUpdate"))).Days >= 1)
            {
                CheckUpdation(false, true);
                return;
            }
        }
        strPanelHeading = "SERIES";
        GetComponent<UIController>().SetMovieChannelheading(GameController.Instance.SeriesHeading);
        for (int i = 0; i < MovieList_Parent_category.childCount; i++)
        {
            GameObject.Destroy(MovieList_Parent_category.GetChild(i).gameObject);
        }
        DashBoardPanel.SetActive(false);
        MovieListPanel.SetActive(true);
        StartCoroutine(CreateSeriesStreambyCategory());
        Loader.Instance.Loaderdeactivation(4f);
    }
    //function to create the list of seriesStreams according to categories
    public IEnumerator CreateSeriesStreambyCategory()
    {
        bool blnFound = false;
        yield return new WaitForSeconds(.5f);
        if (GameController.Instance.CurrentUserData.SortData.SortSeries == "Default")
        {
            for (int i = 0; i < GameController.Instance.CurrentUserChannels.categories_SeriesStream.Count; i++)
            {
                GameController.Instance.CurrentUserChannels.categories_SeriesStream[i].availableChannel_Stream = GameController.Instance.CurrentUserChannels.categories_SeriesStream[i].availableChannel_Stream.OrderBy(o => o.series_id).ToList();
            }
        }
        else if (GameController.Instance.CurrentUserData.SortData.SortSeries == "Ascending")
        {
            for (int i = 0; i < GameController.Instance.CurrentUserChannels.categories_SeriesStream.Count; i++)
            {
                GameController.Instance.CurrentUserChannels.categories_SeriesStream[i].availableChannel_Stream = GameController.Instance.CurrentUserChannels.categories_SeriesStream[i].availableChannel_Stream.OrderBy(o => o.name).ToList();
            }
        }
        else if (GameController.Instance.CurrentUserData.SortData.SortSeries == "Descending")
        {
            for (int i = 0; i < GameController.Instance.CurrentUserChannels.categories_SeriesStream.Count; i++)
            {
                GameController.Instance.CurrentUserChannels.categories_SeriesStream[i].availableChannel_Stream = GameController.Instance.CurrentUserChannels.categories_SeriesStream[i].availableChannel_Stream.OrderByDescending(o => o.name).ToList();
            }
        }
        else if (GameController.Instance.CurrentUserData.SortData.SortSeries == "TopAdded")
        {
            for (int i = 0; i < GameController.Instance.CurrentUserChannels.categories_SeriesStream.Count; i++)
            {
                GameController.Instance.CurrentUserChannels.categories_SeriesStream[i].availableChannel_Stream = GameController.Instance.CurrentUserChannels.categories_SeriesStream[i].availableChannel_Stream.OrderByDescending(o => o.series_id).ToList();
            }
        }
        for (int i = 0; i < GameController.Instance.CurrentUserChannels.categories_SeriesStream.Count; i++)
        {
            if (!string.IsNullOrEmpty(GameController.Instance.UIControllerInstance.MovieSearch_InputField.text))
            {
                var filteredResults = GameController.Instance.CurrentUserChannels.categories_SeriesStream[i].availableChannel_Stream.Where(x => x.name.ToLower().Contains(GameController.Instance.UIControllerInstance.MovieSearch_InputField.text.ToLower()));
                AvailableChannelSeries = filteredResults.ToList();
                if (AvailableChannelSeries.Count > 0)
                {
                    blnFound = true;
                    GameObject itemObj = GameObject.Instantiate<GameObject>(MovieListTemplate_category, MovieList_Parent_category);
                    itemObj.GetComponent<movieCategory>().Init_Series(GameController.Instance.CurrentUserChannels.categories_SeriesStream[i]);
                }
            }
            else
            {
                if (GameController.Instance.CurrentUserChannels.categories_SeriesStream[i].availableChannel_Stream.Count > 0)
                {
                    blnFound = true;
                    GameObject itemObj = GameObject.Instantiate<GameObject>(MovieListTemplate_category, MovieList_Parent_category);
                    itemObj.GetComponent<movieCategory>().Init_Series(GameController.Instance.CurrentUserChannels.categories_SeriesStream[i]);
                }
            }
        }
        if (blnFound)
        {
            MovieListCategory_Text.SetActive(false);
        }
        else
        {
            MovieListCategory_Text.SetActive(true);
        }
        yield return new WaitForSeconds(0);
    }
    #endregion

    #region EpisodeList

    //function to create the episode list according to season
    public void CallCreateEpisodeListPanel(bool isEpisode)
    {
        strPanelHeading = "EPISODE";
        if (isEpisode)
        {
            blnEpisode = true;
        }
        GetComponent<UIController>().SetMovieChannelheading(GameController.Instance.currentAvailableChannel_Stream.name);
        for (int i = 0; i < MovieList_Parent_category.childCount; i++)
        {
            GameObject.Destroy(MovieList_Parent_category.GetChild(i).gameObject);
        }
        if (isEpisode)
        {
            Loader.Instance.LoaderActivation();
            DashBoardPanel.SetActive(false);
            MovieInfoPanel.SetActive(false);
            SeriesInfoPanel.SetActive(false);
            MovieListPanel.SetActive(true);
        }
        StartCoroutine(CreateEpisodeList());
    }
    /// <summary>
    /// Reorders every season's episodes by id or title according to SortEpisode. It then adds one
    /// row per season that has episodes or title matches for the search text, one season per frame,
    /// and finally sets the empty label and turns off the loader.
    /// </summary>
    IEnumerator CreateEpisodeList()
    {
        bool blnFound = false;
        yield return new WaitForSeconds(.5f);
        if (GameController.Instance.CurrentUserData.SortData.SortEpisode == "Default")
        {
            for (int i = 0; i < GameController.Instance.CurrentUserChannels.categories_Seasons.Count; i++)
            {
                GameController.Instance.CurrentUserChannels.categories_Seasons[i].availableEpisode = GameController.Instance.CurrentUserChannels.categories_Seasons[i].availableEpisode.OrderBy(o => o.id).ToList();
            }
        }
        else if (GameController.Instance.CurrentUserData.SortData.SortEpisode == "Ascending")
        {
            for (int i = 0; i < GameController.Instance.CurrentUserChannels.categories_Seasons.Count; i++)
            {
                GameController.Instance.CurrentUserChannels.categories_Seasons[i].availableEpisode = GameController.Instance.CurrentUserChannels.categories_Seasons[i].availableEpisode.OrderBy(o => o.title).ToList();
            }
        }
        else if (GameController.Instance.CurrentUserData.SortData.SortEpisode == "Descending")
        {
            for (int i = 0; i < GameController.Instance.CurrentUserChannels.categories_Seasons.Count; i++)
            {
                GameController.Instance.CurrentUserChannels.categories_Seasons[i].availableEpisode = GameController.Instance.CurrentUserChannels.categories_Seasons[i].availableEpisode.OrderByDescending(o => o.title).ToList();
            }
        }
        else if (GameController.Instance.CurrentUserData.SortData.SortEpisode == "TopAdded")
        {
            for (int i = 0; i < GameController.Instance.CurrentUserChannels.categories_Seasons.Count; i++)
            {
                GameController.Instance.CurrentUserChannels.categories_Seasons[i].availableEpisode = GameController.Instance.CurrentUserChannels.categories_Seasons[i].availableEpisode.OrderByDescending(o => o.id).ToList();
            }
        }
        for (int i = 0; i < GameController.Instance.CurrentUserChannels.categories_Seasons.Count; i++)
        {
            GameController.Instance.CurrentUserChannels.categories_Seasons[i].availableEpisode.OrderBy(o => o.episode_num).ToList();
            if (!string.IsNullOrEmpty(GameController.Instance.UIControllerInstance.MovieSearch_InputField.text))
            {
                // Episodes are matched on title, not name; the filtered list feeds
                // OpenMovieListPanel while the search text stays.
                var filteredResults = GameController.Instance.CurrentUserChannels.categories_Seasons[i].availableEpisode.Where(x => x.title.ToLower().Contains(GameController.Instance.UIControllerInstance.MovieSearch_InputField.text.ToLower()));
                AavailableChannelEpisode = filteredResults.ToList();
                if (AavailableChannelEpisode.Count > 0)
                {
                    blnFound = true;
                    GameObject itemObj = GameObject.Instantiate<GameObject>(MovieListTemplate_category, MovieList_Parent_category);
                    itemObj.GetComponent<movieCategory>().Init_Episode(GameController.Instance.CurrentUserChannels.categories_Seasons[i]);
                }
            }
            else
            {
                if (GameController.Instance.CurrentUserChannels.categories_Seasons[i].availableEpisode.Count > 0)
                {
                    blnFound = true;
                    GameObject itemObj = GameObject.Instantiate<GameObject>(MovieListTemplate_category, MovieList_Parent_category);
                    itemObj.GetComponent<movieCategory>().Init_Episode(GameController.Instance.CurrentUserChannels.categories_Seasons[i]);
                }
            }
            yield return new WaitForSeconds(0f);
        }
        if (blnFound)
        {
            MovieListCategory_Text.SetActive(false);
        }
        else
        {
            MovieListCategory_Text.SetActive(true);
        }
        Loader.Instance.Loaderdeactivation(2f);
    }
    #endregion

    #endregion

    #region UserInfo

    /// <summary>
    /// Fills the account panel from CurrentUserData.user_info. Every field is a string, and several
    /// are parsed here.
    /// </summary>
    public void UserInfo()
    {
        Loader.Instance.LoaderActivation();
        DashBoardPanel.SetActive(false);
        UserInfoPanel.SetActive(true);
        Username.text = GameController.Instance.CurrentUserData.user_info.username;
        AccountStatus.text = GameController.Instance.CurrentUserData.user_info.status;
        // An empty expiry string reads as "Unlimited"; any other value is parsed as a Unix
        // timestamp, and float.Parse throws if it is not numeric.
        if (GameController.Instance.CurrentUserData.user_info.exp_date == "")
        {
            ExpiryDate.text = "Unlimited";
        }
        else
        {
            ExpiryDate.text = (UIController.UnixTimeStampToDateTime(float.Parse(GameController.Instance.CurrentUserData.user_info.exp_date)).ToString("MMMM dd,yyyy"));
        }
        // Zero reads as "NO" and every other integer as "YES"; int.Parse throws on an empty or
        // non-numeric value.
        if (int.Parse(GameController.Instance.CurrentUserData.user_info.is_trial) == 0)
        {
            IsTrial.text = "NO";
        }
        else
        {
            IsTrial.text = "YES";
        }
        ActiveConnection.text = GameController.Instance.CurrentUserData.user_info.active_cons;
        CreatedAt.text = (UIController.UnixTimeStampToDateTime(float.Parse(GameController.Instance.CurrentUserData.user_info.created_at)).ToString("MMMM dd,yyyy"));
        MaxConnection.text = GameController.Instance.CurrentUserData.user_info.max_connections;
        Loader.Instance.Loaderdeactivation();
    }
    public void BacktoDashboardFromUserInfo()
    {
        UserInfoPanel.SetActive(false);
        DashBoardPanel.SetActive(true);
    }
    #endregion

    #region AboutUsFunctions

    public void OpenAboutUs()
    {
        DashBoardPanel.SetActive(false);
        AboutUsPanel.SetActive(true);
    }

    public void BaxkToDashboardFromAboutUs()
    {
        DashBoardPanel.SetActive(true);
        AboutUsPanel.SetActive(false);
    }

    private void Update()
    {
        // A stored "hh" format gives a 12-hour clock with an AM/PM marker; any other value,
        // including a missing key, gives a 24-hour clock.
        if (PlayerPrefs.GetString("PlayerTimeFormat") == "hh")
        {

            TimeTxt.text = DateTime.Now.ToString("hh:mm tt");
        }
        else
        {
            TimeTxt.text = DateTime.Now.ToString("HH:mm");
        }
        DateTxt.text = DateTime.Now.ToString("MMMM dd,yyyy");

        #region ScreenSetting
        // Cell sizes are recomputed only when the width of ChannelList_Parent changes. fltListWidth
        // starts at 0, so the first frame always sets them. Every other grid below is resized on
        // this same trigger, not when its own width changes.
        var w = ChannelList_Parent.GetComponent<RectTransform>().rect.width;
        if (fltListWidth != w)
        {
            fltListWidth = w;
            // Dividing by 2.15 gives two columns with room left for spacing: a 1000-unit width
            // gives cells of about 465.1, two of which use 930.2 and leave about 69.8.
            ChannelList_Parent.GetComponent<GridLayoutGroup>().cellSize = new Vector2(w / 2.15f, 155.6f);

            ChannelListing_Parent.GetComponent<GridLayoutGroup>().cellSize = new Vector2(ChannelListing_Parent.GetComponent<RectTransform>().rect.width / 2.15f, 155.6f);

            ManageUserList_Parent.GetComponent<GridLayoutGroup>().cellSize = new Vector2(ManageUserList_Parent.GetComponent<RectTransform>().rect.width / 2.15f, 160f);

            // Dividing by 4.1 fits the four guide columns: a 1000-unit width gives about 243.9 per
            // cell, 975.6 for a full row.
            Epg_Parent.GetComponent<GridLayoutGroup>().cellSize = new Vector2(Epg_Parent.GetComponent<RectTransform>().rect.width / 4.1f, 150f);

            CatchupChannelList_Parent.GetComponent<GridLayoutGroup>().cellSize = new Vector2(CatchupChannelList_Parent.GetComponent<RectTransform>().rect.width / 2.15f, 155f);

            CatchupChannelListing_Parent.GetComponent<GridLayoutGroup>().cellSize = new Vector2(CatchupChannelListing_Parent.GetComponent<RectTransform>().rect.width / 2.15f, 155.6f);

            CatchupDateListing_Parent.GetComponent<GridLayoutGroup>().cellSize = new Vector2(CatchupDateListing_Parent.GetComponent<RectTransform>().rect.width / 2.15f, 155.6f);

            CatchupListing_Parent.GetComponent<GridLayoutGroup>().cellSize = new Vector2(CatchupListing_Parent.GetComponent<RectTransform>().rect.width / 2.15f, 155.6f);

            // The screen size is recorded only on this width-change trigger, so a screen change
            // that leaves the list width unchanged does not update it.
            GameController.Instance.UIControllerInstance.intScreenHeight = Screen.height;
            GameController.Instance.UIControllerInstance.intScreenWidth = Screen.width;
        }
        #endregion
    }
    #endregion

    #region weblinkFunctions

    /// <summary>
    /// Each handler in this group passes a fixed string to Application.OpenURL, which asks the
    /// platform to open it in the browser or mail client; the return value is not checked.
    /// </summary>
    public void OpenAndroidAppLink()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.tvbox");
    }

    public void OpenSmarterPlayerLink()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.player&rdid=com.example.player");
    }

    public void OpeniOsAppLink()
    {
        Application.OpenURL("https://itunes.apple.com/us/app/tv-player/id1000000000?mt=8");
    }

    public void OpenWindowsLink()
    {
        Application.OpenURL("https://www.vendor.example/clients/cart.php?gid=29");
    }

    public void OpenMacLink()
    {
        Application.OpenURL("https://www.vendor.example/clients/dl.php?type=d&id=70");
    }

    public void OpenWebTvLink()
    {
        Application.OpenURL("https://www.vendor.example/clients/cart.php?gid=25");
    }

    public void OpenBillingSolutionLink()
    {
        Application.OpenURL("https://www.vendor.example/billing-solution/");
    }

    public void OpenWebsiteLink()
    {
        Application.OpenURL("http://vendor.example/");
    }

    public void OpenEmailLink()
    {
        Application.OpenURL("mailto:help@vendor.example");
    }
    #endregion

    #region Settings
    #region Menu

    /// <summary>
    /// Menu dropdown dispatch: 0 returns to the dashboard, 1 opens the refresh popup, 2 opens
    /// sorting with the same top-added rule as ShowHideTopAdded, 3 opens the logout popup. Other
    /// values do nothing.
    /// </summary>
    public void MenuOption()
    {
        if (menuDropDown.value == 0)
        {
            Loader.Instance.LoaderActivation();
            ShowDashBoard();
            Loader.Instance.Loaderdeactivation();
        }
        else if (menuDropDown.value == 1)
        {
            RefreshLiveMoviesSeries.SetActive(true);
        }
        else if (menuDropDown.value == 2)
        {
            GameObject CategoryList = GameObject.Find("CategoryList");
            if (CategoryList)
            {
                SortTopAdded.SetActive(false);
            }
            else
            {
                SortTopAdded.SetActive(true);
            }
            SortingPanel.SetActive(true);
        }
        else if (menuDropDown.value == 3)
        {
            LogoutPopupPanel.SetActive(true);
        }
    }
    public void ShowHideMenu()
    {
        // Find sees the menu only while it is active, so this toggles it.
        if (GameObject.Find("MenuPanel"))
        {
            Menu.SetActive(false);
        }
        else
        {
            Menu.SetActive(true);
        }
    }
    private void Start()
    {
    }
    #endregion

    #region EPG

    /// <summary>
    /// Labels the guide button by whether a saved guide file exists, shows the panel and starts
    /// building the grid for the selected channel.
    /// </summary>
    public void GenerateEpgList()
    {
        if (File.Exists(Application.persistentDataPath + "/EPGDATA.bin"))
        {
            btnEpgInstall.text = GameController.Instance.EpgPanelBtnUpdateEpg;
        }
        else
        {
            btnEpgInstall.text = GameController.Instance.EpgPanelBtnInstallEpg;
        }
        EpgPanel.SetActive(true);
        StartCoroutine(GenerateList());
    }

    //Function to check whether a cached image exists
    private bool IsImageCached(string fileName)
    {
        if (!File.Exists(ResolvePath(fileName)))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Turns an icon address into a file name in persistentDataPath by removing "/", ".", ":", "="
    /// and "?" and adding ".png"; for example "img/a.b?c=d" becomes "imgabcd.png".
    /// </summary>
    public string ResolvePath(string fileName)
    {
        fileName = fileName.Replace("/", "");
        fileName = fileName.Replace(".", "");
        fileName = fileName.Replace(":", "");
        fileName = fileName.Replace("=", "");
        fileName = fileName.Replace("?", "");
        return Application.persistentDataPath + "/" + fileName + ".png";
    }

    // function  to generate the EPG list
    IEnumerator GenerateList()
    {
        string strProgramDesc = "";
        GameController.Instance.EpgPrograme.Clear();
        GameController.Instance.EpgPrograme = null;
        GameController.Instance.currentAvailableChannel = GameController.Instance.CurrentCategories.availableChannel[GameController.Instance.channelIndex];
        // Programmes match on epg_channel_id. Start strings begin with a fixed-width digit
        // timestamp, so sorting them as text gives time order when all share one offset.
        GameController.Instance.EpgPrograme = GameController.Instance.CurrentEPGData.epgProgramme.FindAll(x => x.channel == GameController.Instance.currentAvailableChannel.epg_channel_id).OrderBy(o => o.start).ToList();

        EpgChannelName.text = GameController.Instance.currentAvailableChannel.name;

        if (!string.IsNullOrEmpty(GameController.Instance.currentAvailableChannel.stream_icon))
        {
            if (IsImageCached(GameController.Instance.currentAvailableChannel.stream_icon))
            {
                // Repeats ResolvePath's transformation inline; the two must stay identical, or the
                // file read here would differ from the one IsImageCached tested.
                var fileName = GameController.Instance.currentAvailableChannel.stream_icon.Replace("/", "");
                fileName = fileName.Replace(".", "");
                fileName = fileName.Replace(":", "");
                fileName = fileName.Replace("=", "");
                fileName = fileName.Replace("?", "");
                fileName = fileName + ".png";
                string path = Application.persistentDataPath + "/" + fileName;
                byte[] bytes = System.IO.File.ReadAllBytes(path);
                // The 50 by 50 size is only a starting size; LoadImage resizes the texture to the
                // decoded image, and the sprite is cut from the full texture with its pivot at the
                // lower-left corner.
                var texture = new Texture2D(50, 50);
                texture.LoadImage(bytes);
                texture.Apply();
                EpgChannelImage.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
            }
            else
            {
                EpgChannelImage.sprite = EpgChannelImageBlank;
            }
        }
        else
        {
            EpgChannelImage.sprite = EpgChannelImageBlank;
        }
        for (int i = 0; i < Epg_Parent.childCount; i++)
        {
            GameObject.Destroy(Epg_Parent.GetChild(i).gameObject);
        }
        {
            // The header row uses EpgStartTemplate and fonts[1] for all four cells, so the grid's
            // four-per-row layout lines each header up with its column below.
            GameObject itemObj = GameObject.Instantiate<GameObject>(EpgStartTemplate, Epg_Parent);
            itemObj.transform.localScale = Vector3.one;
            itemObj.GetComponent<EpgTemplate>().Init(GameController.Instance.EpgStartTime, fonts[1]);
        }
        {
            GameObject itemObj = GameObject.Instantiate<GameObject>(EpgStartTemplate, Epg_Parent);
            itemObj.transform.localScale = Vector3.one;
            itemObj.GetComponent<EpgTemplate>().Init(GameController.Instance.EpgEndTime, fonts[1]);
        }
        {
            GameObject itemObj = GameObject.Instantiate<GameObject>(EpgStartTemplate, Epg_Parent);
            itemObj.transform.localScale = Vector3.one;
            itemObj.GetComponent<EpgTemplate>().Init(GameController.Instance.EpgTitle, fonts[1]);
        }
        {
            GameObject itemObj = GameObject.Instantiate<GameObject>(EpgStartTemplate, Epg_Parent);
            itemObj.transform.localScale = Vector3.one;
            itemObj.GetComponent<EpgTemplate>().Init(GameController.Instance.EpgDesc, fonts[1]);
        }
        if (GameController.Instance.EpgPrograme.Count > 0)
        {
            EpgRecordNotFound.SetActive(false);
            ObjEpgInstall.SetActive(false);
            // The feed's UTC offset is read once, from the first programme's start, which is taken
            // to be "<timestamp> <offset>". For "+0530", Substring(0,3) gives "+05" (5 hours) and
            // Substring(3,2) gives "30" (30 minutes), which take the offset's sign. Every programme
            // on this channel is shifted by this single offset.
            TimeSpan feedOffset = new TimeSpan(int.Parse(GameController.Instance.EpgPrograme[0].start.Split(' ')[1].Substring(0, 3)), (GameController.Instance.EpgPrograme[0].start.Split(' ')[1].StartsWith("-") ? -1 : 1) * int.Parse(GameController.Instance.EpgPrograme[0].start.Split(' ')[1].Substring(3, 2)), 0);
            foreach (programme p in GameController.Instance.EpgPrograme)
            {
                // The first token of start is read as fixed-width digits: positions 0-3 year, 4-5
                // month, 6-7 day, 8-9 hour, 10-11 minute, 12-13 second. They are rebuilt as
                // "year/month/day hour:minute:second" for Convert.ToDateTime; a shorter token
                // makes Substring throw.
                var startInGMT = p.start.Split(' ')[0].Substring(0, 4) + "/" + p.start.Split(' ')[0].Substring(4, 2) + "/" + p.start.Split(' ')[0].Substring(6, 2) + " " + p.start.Split(' ')[0].Substring(8, 2) + ":" + p.start.Split(' ')[0].Substring(10, 2) + ":" + p.start.Split(' ')[0].Substring(12, 2);

                var stopInGMT = p.stop.Split(' ')[0].Substring(0, 4) + "/" + p.stop.Split(' ')[0].Substring(4, 2) + "/" + p.stop.Split(' ')[0].Substring(6, 2) + " " + p.stop.Split(' ')[0].Substring(8, 2) + ":" + p.stop.Split(' ')[0].Substring(10, 2) + ":" + p.stop.Split(' ')[0].Substring(12, 2);

                // Adding the device's UTC offset minus the feed offset moves the feed time into
                // device local time. With a feed offset of +01:00 and a device at +05:30 the shift is
                // +04:30, so a programme listed at 20:00 shows as 00:30 on the next day.
                var startLocal = Convert.ToDateTime(startInGMT).Add(TimeZoneInfo.Local.GetUtcOffset(System.DateTime.Now) - feedOffset);

                var stopLocal = Convert.ToDateTime(stopInGMT).Add(TimeZoneInfo.Local.GetUtcOffset(System.DateTime.Now) - feedOffset);

                {
                    GameObject itemObj = GameObject.Instantiate<GameObject>(EpgStartTemplate, Epg_Parent);
                    itemObj.transform.localScale = Vector3.one;
                    // Start and end cells follow the same PlayerTimeFormat rule as the clock in
                    // Update, adding the day, abbreviated month and year.
                    if (PlayerPrefs.GetString("PlayerTimeFormat") == "hh")
                    {
                        itemObj.GetComponent<EpgTemplate>().Init(startLocal.ToString("dd-MMM-yyyy hh:mm tt"), fonts[0]);
                    }
                    else
                    {
                        itemObj.GetComponent<EpgTemplate>().Init(startLocal.ToString("dd-MMM-yyyy HH:mm"), fonts[0]);
                    }
                }
                {
                    GameObject itemObj = GameObject.Instantiate<GameObject>(EpgEndTimeTemplate, Epg_Parent);
                    itemObj.transform.localScale = Vector3.one;
                    if (PlayerPrefs.GetString("PlayerTimeFormat") == "hh")
                    {
                        itemObj.GetComponent<EpgTemplate>().Init(stopLocal.ToString("dd-MMM-yyyy hh:mm tt"), fonts[0]);
                    }
                    else
                    {
                        itemObj.GetComponent<EpgTemplate>().Init(stopLocal.ToString("dd-MMM-yyyy HH:mm"), fonts[0]);
                    }
                }
                {
                    GameObject itemObj = GameObject.Instantiate<GameObject>(EpgTitleTemplate, Epg_Parent);
                    itemObj.transform.localScale = Vector3.one;
                    itemObj.GetComponent<EpgTemplate>().Init(p.title, fonts[0]);
                }
                {
                    // Descriptions longer than 150 characters are cut to the first 149 plus "...",
                    // so a 200-character text shows 152 characters; exactly 150 stays whole.
                    if (p.desc.Length > 150)
                        strProgramDesc = p.desc.Substring(0, 149) + "...";
                    else
                        strProgramDesc = p.desc;
                    GameObject itemObj = GameObject.Instantiate<GameObject>(EpgDescTemplate, Epg_Parent);
                    itemObj.transform.localScale = Vector3.one;
                    itemObj.GetComponent<EpgTemplate>().Init(strProgramDesc, fonts[0]);
                }
                // Yields once per programme, so each programme's four cells arrive in the same
                // frame.
                yield return true;
            }
        }
        else
        {
            EpgRecordNotFound.SetActive(true);
            ObjEpgInstall.SetActive(true);
        }
    }
    #endregion
    #endregion

    #region Catchup

    //function to get the catrgory list for catchup
    public void OpenCatchupCatergotyListPanel()
    {
        if ((PlayerPrefs.GetInt("PlayerAutoUpdateEpg") == 0 && PlayerPrefs.GetInt("PlayerChannelAutoUpdate") == 0) && (DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("ChannelAutoUpdate"))).Days >= 1)
        {
            if (System.IO.File.Exists(Application.persistentDataPath + "/EPGDATA.bin"))
            {
                CheckUpdation(true, true);
                return;
            }
            else
            {
                CheckUpdation(true, false);
                return;
            }
        }
        if ((PlayerPrefs.GetInt("PlayerAutoUpdateEpg") == 1 && PlayerPrefs.GetInt("PlayerChannelAutoUpdate") == 0) && (DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("ChannelAutoUpdate"))).Days >= 1)
        {
            CheckUpdation(true, false);
            return;
        }
        if (File.Exists(Application.persistentDataPath + "/EPGDATA.bin"))
        {
            if ((PlayerPrefs.GetInt("PlayerAutoUpdateEpg") == 0 && PlayerPrefs.GetInt("PlayerChannelAutoUpdate") == 1) && (DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("ChannelAutoUpdate"))).Days >= 1)
            {
                CheckUpdation(false, true);
                return;
            }
        }
        Loader.Instance.LoaderActivation();
        for (int i = 0; i < CatchupChannelList_Parent.childCount; i++)
        {
            GameObject.Destroy(CatchupChannelList_Parent.GetChild(i).gameObject);
        }
        DashBoardPanel.SetActive(false);
        CatchupCatergoryListPanel.SetActive(true);
        StartCoroutine(CreateCatchupCategory());
    }
    /// <summary>
    /// Gives every live category that has at least one channel with tv_archive equal to 1 a row,
    /// passing that row only those channels. Categories without such channels get no row. The empty
    /// label appears when no category qualified.
    /// </summary>
    IEnumerator CreateCatchupCategory()
    {
        Boolean blnIscatchup = false;
        for (int i = 0; i < GameController.Instance.CurrentUserChannels.categories_LiveStream.Count; i++)
        {
            var filteredResults = GameController.Instance.CurrentUserChannels.categories_LiveStream[i].availableChannel.Where(o => o.tv_archive == 1);
            availablecatchupChannel = filteredResults.ToList();
            if (availablecatchupChannel.Count > 0)
            {
                blnIscatchup = true;
                GameObject itemObj = GameObject.Instantiate<GameObject>(CatchupChannelTemplate, CatchupChannelList_Parent);
                itemObj.transform.localScale = Vector3.one;
                itemObj.GetComponent<Categorys>().InitCatchup(GameController.Instance.CurrentUserChannels.categories_LiveStream[i].category_name,
                    availablecatchupChannel.Count.ToString(),
                    availablecatchupChannel);
                yield return true;
            }
        }
        if (!blnIscatchup)
        {
            Catchupchannel_Text.SetActive(true);
        }
        else
        {
            Catchupchannel_Text.SetActive(false);
        }
        Loader.Instance.Loaderdeactivation();
    }

    //function to go back to catchup category page from channel screen
    public void BackCatchupChannelListPanelToCatchupCategory()
    {
        DashBoardPanel.SetActive(false);
        ManageUserPanel.SetActive(false);
        loginPanel.SetActive(false);
        CatchupChannelListPanel.SetActive(false);
        CatchupCatergoryListPanel.SetActive(true);
    }

    /// <summary>
    /// Shows the loader and hands the channel list given by a catch-up category row to the list
    /// overload of CreateChannelList.
    /// </summary>
    public void OpenCatchuphannelListPanel(List<AvailableChannel> CatchupChannel)
    {
        Loader.Instance.LoaderActivation();
        StartCoroutine(CreateChannelList(CatchupChannel));
    }

    /// <summary>
    /// Catch-up overload of CreateChannelList: it clears and fills CatchupChannelListing_Parent,
    /// and it still filters on the live channel search field and writes into AvailableChannelLive.
    /// </summary>
    IEnumerator CreateChannelList(List<AvailableChannel> CatchupChannel)
    {
        for (int i = 0; i < CatchupChannelListing_Parent.childCount; i++)
        {
            GameObject.Destroy(CatchupChannelListing_Parent.GetChild(i).gameObject);
        }
        CatchupCatergoryListPanel.SetActive(false);
        CatchupChannelListPanel.SetActive(true);
        GetComponent<UIController>().SetLiveChannelHeading("<size=50>" + GameController.Instance.LiveTvHeading + " |</size> CATCH UP");
        if (!string.IsNullOrEmpty(GameController.Instance.UIControllerInstance.ChannelSearch_InputField.text))
        {
            var filteredResults = CatchupChannel.Where(x => x.name.ToLower().Contains(GameController.Instance.UIControllerInstance.ChannelSearch_InputField.text.ToLower()));
            AvailableChannelLive = filteredResults.ToList();
            if (AvailableChannelLive.Count == 0)
            {
                CatchupchannelList_Text.SetActive(true);
            }
            else
            {
                CatchupchannelList_Text.SetActive(false);
            }
            for (int i = 0; i < AvailableChannelLive.Count; i++)
            {
                GameObject itemObj = GameObject.Instantiate<GameObject>(CatchupChannelLISTTemplate, CatchupChannelListing_Parent);
                itemObj.transform.localScale = Vector3.one;
                itemObj.GetComponent<CateegoryTemplate>().Init(AvailableChannelLive[i], "CATCHUP");
                if (i % 100 == 0)
                    yield return true;
            }
        }
        else
        {
            if (CatchupChannel.Count == 0)
            {
                CatchupchannelList_Text.SetActive(true);
            }
            else
            {
                CatchupchannelList_Text.SetActive(false);
            }
            for (int i = 0; i < CatchupChannel.Count; i++)
            {
                GameObject itemObj = GameObject.Instantiate<GameObject>(CatchupChannelLISTTemplate, CatchupChannelListing_Parent);
                itemObj.transform.localScale = Vector3.one;
                itemObj.GetComponent<CateegoryTemplate>().Init(CatchupChannel[i], "CATCHUP");
                // wait after every 100 files
                if (i % 100 == 0)
                    yield return true;
            }
        }
        Loader.Instance.Loaderdeactivation();
    }

    /// <summary>
    /// Parses the catch-up response with LitJson and keeps entries that are not now playing and
    /// have an archive, sorted on end. Grouping on the day of start keeps one entry per calendar
    /// day, and these are ordered newest first. Each date row then receives every kept entry whose
    /// start text contains that day in year-month-day form; a day with three such entries gets a
    /// row with count "3".
    /// </summary>
    public IEnumerator CreateCatchupDateList(string jsonString, int streamid, string name)
    {
        GameController.Instance.currentCatchupData = JsonMapper.ToObject<CATCHUPDATA>(jsonString);
        List<Catchup> catchupHasArchieve = GameController.Instance.currentCatchupData.epg_listings.FindAll(x => x.now_playing == 0 && x.has_archive == 1).OrderBy(o => o.end).ToList();
        List<Catchup> dtCatchup = catchupHasArchieve.
                                    GroupBy(c => Convert.ToDateTime(c.start).ToString("dd-MMM-yyyy"))
                                                        .Select(g => g.First())
                                                        .OrderByDescending(x => x.start)
                                                        .ToList();
        if (catchupHasArchieve.Count == 0)
        {
            CatchupDateList_Text.SetActive(true);
        }
        else
        {
            CatchupDateList_Text.SetActive(false);
        }

        for (int i = 0; i < dtCatchup.Count; i++)
        {
            var catchupDate = catchupHasArchieve.FindAll(x => x.start.Contains(Convert.ToDateTime(dtCatchup[i].start).ToString("yyyy-MM-dd")));
            GameObject itemObj = GameObject.Instantiate<GameObject>(CatchupDateLISTTemplate, CatchupDateListing_Parent);
            itemObj.transform.localScale = Vector3.one;
            itemObj.GetComponent<Categorys>().InitCatchupDate(Convert.ToDateTime(dtCatchup[i].start).ToString("dd-MMM-yyyy"),
                catchupDate.Count.ToString(),
                catchupDate, streamid, name);
            // Yields after rows 1, 101, 201 and so on, as in the channel lists.
            if (i % 100 == 0)
                yield return true;
        }
        Loader.Instance.Loaderdeactivation();
    }
    //function to call the catchup list from date
    public void OpenCatchupListPanel(List<Catchup> CatchupList, string strDate, int Streamid)
    {
        Loader.Instance.LoaderActivation();
        StartCoroutine(CreateCatchupList(CatchupList, strDate, Streamid));
    }

    /// <summary>
    /// Clears the catch-up entry rows, swaps the date panel for the list panel, writes the date as
    /// the heading and adds one row per entry along with the stream id.
    /// </summary>
    IEnumerator CreateCatchupList(List<Catchup> CatchupList, string strDate, int Streamid)
    {
        for (int i = 0; i < CatchupListing_Parent.childCount; i++)
        {
            GameObject.Destroy(CatchupListing_Parent.GetChild(i).gameObject);
        }
        CatchupDateListPanel.SetActive(false);
        CatchupListPanel.SetActive(true);
        GameController.Instance.UIControllerInstance.CatchupHeading.text = strDate;
        if (CatchupList.Count == 0)
        {
            CatchupList_Text.SetActive(true);
        }
        else
        {
            CatchupList_Text.SetActive(false);
        }
        for (int i = 0; i < CatchupList.Count; i++)
        {
            GameObject itemObj = GameObject.Instantiate<GameObject>(CatchupLISTTemplate, CatchupListing_Parent);
            itemObj.transform.localScale = Vector3.one;
            itemObj.GetComponent<CateegoryTemplate>().InitCatchup(CatchupList[i], Streamid);
            // wait after every 100 files
            if (i % 100 == 0)
                yield return true;
        }
        Loader.Instance.Loaderdeactivation();
    }
    #endregion

    #region MovieInfoPage/ListPage
    // function to go back from movie grip
    public void BackFromGridPanel()
    {
        if (GameObject.Find("InputFieldGrid"))
        {
            if (!string.IsNullOrEmpty(GameController.Instance.UIControllerInstance.Grid_InputField.text))
            {
                GameController.Instance.UIControllerInstance.Grid_InputField.text = null;
            }
            GameController.Instance.UIControllerInstance.objGrid_InputField.SetActive(false);
        }
        else
        {
            GameController.Instance.ScreenHandlerInstance.MovieListGridPanel.SetActive(false);
            // An "EPISODE" heading while not in episode mode returns to the series list; in
            // episode mode the last branch rebuilds the episode list instead.
            if (strPanelHeading == "SERIES" || (strPanelHeading == "EPISODE" && blnEpisode == false))
            {
                Call_CreateSeriesStreambyCategory();
                MovieListPanel.SetActive(true);
            }
            else if (strPanelHeading == "MOVIES")
            {
                Call_CreateMovieListbyCategory();
                MovieListPanel.SetActive(true);
            }
            else if (blnEpisode == true)
            {
                CallCreateEpisodeListPanel(true);
            }
        }
        GameController.Instance.UIControllerInstance.GridNorecordFound.gameObject.SetActive(false);
    }

    //function to go back from info panel to different panels according to bool blnMore
    public void BackFromInfoPanel()
    {
        if (GameController.Instance.blnMore)
        {
            MovieInfoPanel.SetActive(false);
            SeriesInfoPanel.SetActive(false);
            MovieListGridPanel.SetActive(true);
        }
        else if (strPanelHeading == "MOVIES" && GameController.Instance.blnMore == false)
        {
            BackMovieListPanel();
        }
        else if ((strPanelHeading == "SERIES" || strPanelHeading == "EPISODE") && GameController.Instance.blnMore == false)
        {
            BackSeriesToMovieListPanel();
        }
    }


    #endregion
    /// <summary>
    /// Reorders the grid's current movie category and reloads the grid. "Default" rebuilds the list
    /// by stream_id from the category of the same name in categories_Movie, so such a category must
    /// exist. The other orders sort the current list. An unknown value reloads the grid unchanged.
    /// </summary>
    public IEnumerator SortMovieGrid()
    {
        if (GameController.Instance.CurrentUserData.SortData.SortMovieGrid == "Default")
        {
            GameController.Instance.CurrentCategories.availableChannel = GameController.Instance.CurrentUserChannels.categories_Movie.Find(x => x.category_name == GameController.Instance.CurrentCategories.category_name).availableChannel.OrderBy(o => o.stream_id).ToList();
        }
        else if (GameController.Instance.CurrentUserData.SortData.SortMovieGrid == "Ascending")
        {
            GameController.Instance.CurrentCategories.availableChannel = GameController.Instance.CurrentCategories.availableChannel.OrderBy(o => o.name).ToList();
        }
        else if (GameController.Instance.CurrentUserData.SortData.SortMovieGrid == "Descending")
        {
            GameController.Instance.CurrentCategories.availableChannel = GameController.Instance.CurrentCategories.availableChannel.OrderByDescending(o => o.name).ToList();
        }
        else if (GameController.Instance.CurrentUserData.SortData.SortMovieGrid == "TopAdded")
        {
            GameController.Instance.CurrentCategories.availableChannel = GameController.Instance.CurrentCategories.availableChannel.OrderByDescending(o => o.added).ToList();
        }
        SingletonMono<IPTVMovieInfinity>.instance.MoviesChannel = GameController.Instance.CurrentCategories.availableChannel;
        SingletonMono<IPTVMovieInfinity>.instance.Reload();
        yield return new WaitForSeconds(0f);
    }
    /// <summary>
    /// Series version of SortMovieGrid. "Default" orders the same-named category in
    /// categories_SeriesStream by series_id, and "TopAdded" orders by last_modified descending
    /// instead of added.
    /// </summary>
    public IEnumerator SortSeriesGrid()
    {
        if (GameController.Instance.CurrentUserData.SortData.SortSeriesgrid == "Default")
        {
            GameController.Instance.CurrentCategories.availableChannel_Stream = GameController.Instance.CurrentUserChannels.categories_SeriesStream.Find(x => x.category_name == GameController.Instance.CurrentCategories.category_name).availableChannel_Stream.OrderBy(o => o.series_id).ToList();
        }
        else if (GameController.Instance.CurrentUserData.SortData.SortSeriesgrid == "Ascending")
        {
            GameController.Instance.CurrentCategories.availableChannel_Stream = GameController.Instance.CurrentCategories.availableChannel_Stream.OrderBy(o => o.name).ToList();
        }
        else if (GameController.Instance.CurrentUserData.SortData.SortSeriesgrid == "Descending")
        {
            GameController.Instance.CurrentCategories.availableChannel_Stream = GameController.Instance.CurrentCategories.availableChannel_Stream.OrderByDescending(o => o.name).ToList();
        }
        else if (GameController.Instance.CurrentUserData.SortData.SortSeriesgrid == "TopAdded")
        {
            GameController.Instance.CurrentCategories.availableChannel_Stream = GameController.Instance.CurrentCategories.availableChannel_Stream.OrderByDescending(o => o.last_modified).ToList();
        }
        SingletonMono<IPTVMovieInfinity>.instance.Series = GameController.Instance.CurrentCategories.availableChannel_Stream;
        SingletonMono<IPTVMovieInfinity>.instance.Reload();
        yield return new WaitForSeconds(0f);
    }
}
