using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the UI elements that ScreenHandler and the rows write to, and the login buttons.
/// </summary>
public class UIController : MonoBehaviour
{
    #region Search
    [SerializeField]
    public InputField ChannelSearch_InputField;
    [SerializeField]
    public InputField MovieSearch_InputField;
    [SerializeField]
    public InputField Grid_InputField;
    [SerializeField]
    public GameObject objChannelSearch_InputField;
    [SerializeField]
    public GameObject objMovieSearch_InputField;
    [SerializeField]
    public GameObject objGrid_InputField;
    [SerializeField]
    public GameObject objChannelSearchBoxClear;
    [SerializeField]
    public GameObject objMovieSearchBoxClear;
    [SerializeField]
    public GameObject objGridSearchBoxClear;
    [SerializeField]
    public Text GridNorecordFound;
    #endregion

    #region Login
    [SerializeField]
    InputField ServerUrl_InputField;
    [SerializeField]
    InputField UserName_InputField;
    [SerializeField]
    InputField Password_InputField;
    [SerializeField]
    Text LoginMessage;
    [SerializeField]
    public InputField ClientUserName_InputField;
    [SerializeField]
    public InputField ClientPassword_InputField;
    // The client build's portal URLs.
    [SerializeField]
    public Dropdown multiDnsDropdown;
    [SerializeField]
    Text ClientLoginMessage;
    [SerializeField]
    GameObject objSwitchUser;
    #endregion

    #region Headings
    [SerializeField]
    Text ChannelListHeading;
    [SerializeField]
    Text LiveChannelHeading;
    [SerializeField]
    Text MovieChannelHeading;
    [SerializeField]
    public Text CatchupHeading;
    [SerializeField]
    public Text MovieInfoName;
    [SerializeField]
    public Text MovieInfoPlot;
    [SerializeField]
    public Text SeriesInfoName;
    [SerializeField]
    public Text SeriesInfoPlot;
    #endregion

    [HideInInspector]
    public int intScreenHeight;
    [HideInInspector]
    public int intScreenWidth;

    public void SetChannelListHeading(string heading)
    {
        ChannelListHeading.text = heading;
    }

    public void SetLiveChannelHeading(string heading)
    {
        LiveChannelHeading.text = heading;
    }

    public void SetMovieChannelheading(string heading)
    {
        MovieChannelHeading.text = heading;
    }

    public void HideSwitchUser()
    {
        objSwitchUser.SetActive(false);
    }

    public static DateTime UnixTimeStampToDateTime(double unixTimeStamp)
    {
        return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(unixTimeStamp).ToLocalTime();
    }

    //function of the login panel's LOGIN button
    public void Login()
    {
        StartCoroutine(GameController.Instance.APIhandlerInstance.Login(ServerUrl_InputField.text.Trim().TrimEnd('/'), UserName_InputField.text, Password_InputField.text, LoginMessage));
    }

    //function of the client login panel's LOGIN button, with the chosen portal
    public void ClientLogin()
    {
        string portal = multiDnsDropdown.options.Count > 0 ? multiDnsDropdown.options[multiDnsDropdown.value].text : "";
        StartCoroutine(GameController.Instance.APIhandlerInstance.Login(portal.TrimEnd('/'), ClientUserName_InputField.text, ClientPassword_InputField.text, ClientLoginMessage));
    }
}
