using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Shared state of the app. Sits on the same GameObject as ScreenHandler, UIController and
/// APIhandler, and raises the events that ScreenHandler subscribes to.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController Instance;

    #region SceneObjects
    [SerializeField]
    public bool blnClientApp;
    [SerializeField]
    public GameObject umpPlayerObj_Mov;
    [SerializeField]
    public GameObject umpPlayerObj_Live;
    [HideInInspector]
    public UIController UIControllerInstance;
    [HideInInspector]
    public ScreenHandler ScreenHandlerInstance;
    [HideInInspector]
    public APIhandler APIhandlerInstance;
    #endregion

    #region Events
    public Action LoginSuccessful;
    public Action MovieInfoGetSuccesFully;
    public Action SeiesInfoGetSuccessFully;
    #endregion

    #region State
    public USERDATA CurrentUserData = new USERDATA();
    public USERCHANNELS CurrentUserChannels = new USERCHANNELS();
    public Categories CurrentCategories = new Categories();
    // The live categories in panel order; sorting replaces categories_LiveStream.
    public List<Categories> Default_categories_LiveStream = new List<Categories>();
    // The channels of CurrentCategories in panel order.
    public List<AvailableChannel> Default_availableChannel = new List<AvailableChannel>();
    public AvailableChannel currentAvailableChannel = new AvailableChannel();
    public AvailableChannel_Stream currentAvailableChannel_Stream = new AvailableChannel_Stream();
    public int channelIndex;
    public EPGDATA CurrentEPGData = new EPGDATA();
    public List<programme> EpgPrograme = new List<programme>();
    public CATCHUPDATA currentCatchupData = new CATCHUPDATA();
    public bool IsUpdationCompleted;
    // True while the movie or series info was opened from the grid.
    public bool blnMore;
    #endregion

    #region DisplayStrings
    public string LiveTvHeading = "LIVE TV";
    public string MoviesHeading = "MOVIES";
    public string SeriesHeading = "SERIES";
    public string EpgPanelBtnUpdateEpg = "UPDATE EPG";
    public string EpgPanelBtnInstallEpg = "INSTALL EPG";
    public string EpgStartTime = "START";
    public string EpgEndTime = "END";
    public string EpgTitle = "TITLE";
    public string EpgDesc = "DESCRIPTION";
    #endregion

    private void Awake()
    {
        Instance = this;
        UIControllerInstance = GetComponent<UIController>();
        ScreenHandlerInstance = GetComponent<ScreenHandler>();
        APIhandlerInstance = GetComponent<APIhandler>();
    }

    private void Start()
    {
        // The client build logs in to its own portals; otherwise saved users are listed when
        // there are any.
        if (blnClientApp)
        {
            ScreenHandlerInstance.OpenLoginPanelClient();
        }
        else if (DataHandler.GetUsersdata().Count > 0)
        {
            ScreenHandlerInstance.LoginSuccessful();
        }
        else
        {
            ScreenHandlerInstance.OpenLoginPanel();
        }
    }

    //function to open the dashboard of a saved user once its lists are loaded
    public IEnumerator SelectUser(USERDATA user)
    {
        CurrentUserData = user;
        yield return UpdateLists();
        string epgPath = Application.persistentDataPath + "/EPGDATA.bin";
        if (File.Exists(epgPath))
        {
            CurrentEPGData = APIhandler.ReadEpg(File.ReadAllText(epgPath));
        }
        ScreenHandlerInstance.LoginSuccessfulWithRemeberMe();
    }

    //function to refresh the live, movie and series lists
    public void UpdateMovieLiveSeries()
    {
        StartCoroutine(UpdateLists());
    }

    IEnumerator UpdateLists()
    {
        IsUpdationCompleted = false;
        Loader.Instance.LoaderActivation();
        yield return APIhandlerInstance.GetLists();
        PlayerPrefs.SetString("ChannelAutoUpdate", DateTime.Now.ToString());
        IsUpdationCompleted = true;
        Loader.Instance.Loaderdeactivation();
    }
}
