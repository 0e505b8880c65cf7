// Does Unity's part for the scripts: builds the scene's objects, wires serialized fields by name
// (as the scene file would), wires the buttons' persistent listeners, runs the frame loop, takes
// typed commands and prints the screen.
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using frame8.ScrollRectItemsAdapter;
using UnityEngine;
using UnityEngine.UI;

namespace Example;

/// <summary>
/// Build lays out the objects and settles them. After that, each command goes through Execute,
/// which runs frames until idle and then returns either an error line or the output of Render.
/// Render and the command lookups both see only what Visible yields, so hidden or covered objects
/// can't be clicked or typed into.
/// </summary>
public class Scene
{
    // Serialized fields whose scene object has another name.
    static readonly Dictionary<string, string> SceneNames = new()
    {
        ["CatergoryListPanel"] = "CategoryList", ["ChannelListPanel"] = "ChannelList", ["MovieListPanel"] = "MovieList",
        ["MovieListGridPanel"] = "MovieListGrid", ["Menu"] = "MenuPanel",
        ["ChannelSearch_InputField"] = "InputFieldChannel", ["objChannelSearch_InputField"] = "InputFieldChannel",
        ["MovieSearch_InputField"] = "InputFieldMovie", ["objMovieSearch_InputField"] = "InputFieldMovie",
        ["Grid_InputField"] = "InputFieldGrid", ["objGrid_InputField"] = "InputFieldGrid", ["btnEpgInstall"] = "ObjEpgInstall",
    };

    /// <summary>
    /// Root of every object Obj creates; All, Visible and the fallback lookup in Wire walk only
    /// this tree, so the GameController object built in Layout is outside it.
    /// </summary>
    readonly GameObject canvas = new GameObject("Canvas");
    /// <summary>
    /// Fonts and sprites made by name in Layout; Wire hands them to Font[] fields, to ToggleImg and
    /// to EpgChannelImageBlank by these keys.
    /// </summary>
    readonly Dictionary<string, UnityEngine.Object> assets = new();
    // Full-screen panels: the last active one covers those before it, as Unity draws later siblings on top.
    readonly HashSet<GameObject> fullScreen = new();
    /// <summary>
    /// The four components on the one GameController object; Layout sets them before any button
    /// delegate is built from their methods.
    /// </summary>
    GameController gc;
    UIController ui;
    ScreenHandler sh;
    APIhandler api;

    /// <summary>
    /// FrameLoop is reset before layout and run until idle after it, so the first Render sees the
    /// screen that activating the main object leads to.
    /// </summary>
    public static Scene Build(IEnumerable<string> portals, bool client)
    {
        FrameLoop.Reset();
        var scene = new Scene();
        scene.Layout(portals, client);
        FrameLoop.RunUntilIdle();
        return scene;
    }

    #region Layout
    /// <summary>
    /// The main object stays inactive while components are added and fields wired, and is activated
    /// only at the end, so its scripts' startup code runs with every serialized field already set.
    /// </summary>
    void Layout(IEnumerable<string> portals, bool client)
    {
        var main = new GameObject("GameController");
        main.SetActive(false);
        gc = main.AddComponent<GameController>();
        ui = main.AddComponent<UIController>();
        sh = main.AddComponent<ScreenHandler>();
        api = main.AddComponent<APIhandler>();
        main.AddComponent<Loader>();
        // Set before activation so startup code already sees whether this is the client app.
        gc.blnClientApp = client;
        // Names ending in Font become Font assets (ProgrammeFont, HeaderFont); the rest become
        // sprites.
        foreach (var name in new[] { "ProgrammeFont", "HeaderFont", "selected", "unselected", "blank" })
            assets[name] = name.EndsWith("Font") ? new Font { name = name } : new Sprite { name = name };

        var top = Obj("TopBar", canvas);
        Label(top, "DateTxt"); Label(top, "TimeTxt"); Btn(top, "MENU", sh.ShowHideMenu);
        var menu = Obj("MenuPanel", canvas);
        // Options sit at indexes 0 to 3; any change of value calls MenuOption, then
        // ShowHideTopAdded, then SortDefault, in that order.
        var dropdown = Obj("menuDropDown", menu).AddComponent<Dropdown>();
        foreach (var option in new[] { "DASHBOARD", "REFRESH", "SORT", "LOGOUT" }) dropdown.options.Add(new Dropdown.OptionData(option));
        dropdown.onValueChanged.AddListener(_ => { sh.MenuOption(); sh.ShowHideTopAdded(); sh.SortDefault(); });

        // Panels are built inactive; which one shows first is left to the scripts once they run.
        var users = Panel("ManageUserPanel", "USERS");
        List(users, "ManageUserList_Parent");
        Btn(users, "ADD USER", sh.OpenLoginPanel);
        var login = Panel("loginPanel", "LOGIN");
        Input(login, "ServerUrl_InputField"); Input(login, "UserName_InputField"); Input(login, "Password_InputField");
        Btn(login, "LOGIN", ui.Login); Label(login, "LoginMessage"); Btn(login, "BACK", sh.OpenManageuser);
        var clientLogin = Panel("ClientLoginPanel", "LOGIN");
        Input(clientLogin, "ClientUserName_InputField"); Input(clientLogin, "ClientPassword_InputField");
        // With no --portal arguments this dropdown has no options.
        var dns = Obj("multiDnsDropdown", clientLogin).AddComponent<Dropdown>();
        foreach (var portal in portals) dns.options.Add(new Dropdown.OptionData(portal));
        Btn(clientLogin, "LOGIN", ui.ClientLogin); Label(clientLogin, "ClientLoginMessage");

        var dash = Panel("DashBoardPanel", "DASHBOARD");
        // The string passed picks which list the category panel opens with.
        Btn(dash, "LIVE TV", () => sh.OpenCatergotyListPanel("Live_Stream"));
        Btn(dash, "MOVIES", () => sh.OpenCatergotyListPanel("Movie_Stream"));
        Btn(dash, "SERIES", () => sh.OpenCatergotyListPanel("Series_Stream"));
        Btn(dash, "CATCH UP", sh.OpenCatchupCatergotyListPanel);
        Btn(dash, "ACCOUNT", sh.UserInfo); Btn(dash, "ABOUT", sh.OpenAboutUs);
        // Renamed so Wire can match the objSwitchUser field; the button still shows SWITCH USER
        // because its Text is unchanged.
        Btn(dash, "SWITCH USER", sh.OpenManageuser).gameObject.name = "objSwitchUser";

        // A null heading adds no heading label; ChannelListHeading is a separate label for the
        // scripts to fill.
        var categories = Panel("CategoryList", null);
        Label(categories, "ChannelListHeading"); List(categories, "ChannelList_Parent");
        Empty(categories, "channel_Text", "No channels found"); Btn(categories, "BACK", sh.ShowDashBoard);
        var channels = Panel("ChannelList", null);
        Label(channels, "LiveChannelHeading");
        Search(channels, "InputFieldChannel", sh.ShowHideChannelSearchBox, sh.ShowHideChannelSearchBoxClearIcon, "objChannelSearchBoxClear", sh.ClearInputFieldChannel);
        List(channels, "ChannelListing_Parent");
        Empty(channels, "channelList_Text", "No channels found"); Btn(channels, "BACK", sh.BackFromChannelListPanelToCategorie);
        var epg = Panel("EpgPanel", null);
        Label(epg, "EpgChannelName"); Obj("EpgChannelImage", epg).AddComponent<Image>();
        List(epg, "Epg_Parent"); Empty(epg, "EpgRecordNotFound", "No programme guide found");
        // Renamed to ObjEpgInstall, the name that SceneNames maps the btnEpgInstall field to; with
        // an empty label it renders as "()".
        Btn(epg, "", api.InstallEpg).gameObject.name = "ObjEpgInstall";
        // CLOSE only hides the guide panel and leaves the panel under it as it was.
        Btn(epg, "CLOSE", () => epg.SetActive(false));

        var movies = Panel("MovieList", null);
        Label(movies, "MovieChannelHeading");
        Search(movies, "InputFieldMovie", sh.ShowHideMovieSearchBox, sh.ShowHideMovieSearchBoxClearIcon, "objMovieSearchBoxClear", sh.ClearInputFieldMovies);
        List(movies, "MovieList_Parent_category");
        Empty(movies, "MovieListCategory_Text", "No records found"); Btn(movies, "BACK", sh.BackMovieListPanelToDeshBoard);
        Btn(movies, "CATEGORIES", sh.BackTomoviePanelToCategorie);
        var grid = Panel("MovieListGrid", null);
        Search(grid, "InputFieldGrid", sh.ShowHideGridSearchBox, sh.ShowHideGridSearchBoxClearIcon, "objGridSearchBoxClear", sh.ClearInputFieldGrid);
        Empty(grid, "GridNorecordFound", "No records found");
        // The Grid list carries both the scroll view and IPTVMovieInfinity; Templates later wires
        // this scroll view and flags it as the grid.
        var gridContent = List(grid, "Grid");
        gridContent.AddComponent<IPTVScroolView_MovieCategory>();
        gridContent.AddComponent<IPTVMovieInfinity>();
        Btn(grid, "BACK", sh.BackFromGridPanel);
        var movieInfo = Panel("MovieInfoPanel", null);
        Label(movieInfo, "MovieInfoName"); Label(movieInfo, "MovieInfoPlot"); Btn(movieInfo, "BACK", sh.BackFromInfoPanel);
        var seriesInfo = Panel("SeriesInfoPanel", null);
        Label(seriesInfo, "SeriesInfoName"); Label(seriesInfo, "SeriesInfoPlot");
        Btn(seriesInfo, "EPISODES", () => sh.CallCreateEpisodeListPanel(true)); Btn(seriesInfo, "BACK", sh.BackSeriesToMovieListPanel);

        var catchupCategories = Panel("CatchupCatergoryListPanel", "CATCH UP");
        List(catchupCategories, "CatchupChannelList_Parent");
        Empty(catchupCategories, "Catchupchannel_Text", "No catch-up channels found"); Btn(catchupCategories, "BACK", sh.ShowDashBoard);
        var catchupChannels = Panel("CatchupChannelListPanel", "CATCH UP");
        List(catchupChannels, "CatchupChannelListing_Parent");
        Empty(catchupChannels, "CatchupchannelList_Text", "No channels found");
        Btn(catchupChannels, "BACK", sh.BackCatchupChannelListPanelToCatchupCategory);
        var catchupDates = Panel("CatchupDateListPanel", "CATCH UP");
        List(catchupDates, "CatchupDateListing_Parent"); Empty(catchupDates, "CatchupDateList_Text", "No catch-up found");
        // These BACK buttons switch panels directly instead of through ScreenHandler.
        Btn(catchupDates, "BACK", () => { catchupDates.SetActive(false); catchupChannels.SetActive(true); });
        var catchupList = Panel("CatchupListPanel", null);
        Label(catchupList, "CatchupHeading"); List(catchupList, "CatchupListing_Parent"); Empty(catchupList, "CatchupList_Text", "No catch-up found");
        Btn(catchupList, "BACK", () => { catchupList.SetActive(false); catchupDates.SetActive(true); });

        var account = Panel("UserInfoPanel", "ACCOUNT");
        // Each caption's spacing comes from the regex, which puts a space between a lowercase and
        // an uppercase letter: AccountStatus gives "Account Status:" and IsTrial gives "Is
        // Trial:". Each value label is a child of its caption and carries the bare field name,
        // e.g. Username, so Wire finds it.
        foreach (var field in new[] { "Username", "AccountStatus", "ExpiryDate", "IsTrial", "ActiveConnection", "CreatedAt", "MaxConnection" })
            Label(Label(account, field + "Label", Regex.Replace(field, "(?<=[a-z])(?=[A-Z])", " ") + ":").gameObject, field);
        Btn(account, "BACK", sh.BacktoDashboardFromUserInfo);
        var about = Panel("AboutUsPanel", "ABOUT");
        Btn(about, "ANDROID APP", sh.OpenAndroidAppLink); Btn(about, "PLAYER APP", sh.OpenSmarterPlayerLink);
        Btn(about, "IOS APP", sh.OpeniOsAppLink); Btn(about, "WINDOWS", sh.OpenWindowsLink); Btn(about, "MAC", sh.OpenMacLink);
        Btn(about, "WEB TV", sh.OpenWebTvLink); Btn(about, "BILLING", sh.OpenBillingSolutionLink);
        Btn(about, "WEBSITE", sh.OpenWebsiteLink); Btn(about, "EMAIL", sh.OpenEmailLink);
        Btn(about, "BACK", sh.BaxkToDashboardFromAboutUs);

        // Popups are left out of fullScreen, so they neither cover panels nor get covered; when
        // active they draw over whatever panel is on top.
        var refresh = Panel("RefreshLiveMoviesSeries", "Refresh live TV, movies and series?", true);
        Btn(refresh, "REFRESH", () => { gc.UpdateMovieLiveSeries(); refresh.SetActive(false); });
        Btn(refresh, "CANCEL", () => refresh.SetActive(false));
        var logout = Panel("LogoutPopupPanel", "Log out?", true);
        // After logging out, the client app shows the client login and the other mode shows the
        // user list.
        Btn(logout, "YES", () =>
        {
            logout.SetActive(false);
            sh.ShowDashBoard();
            if (client) sh.OpenLoginPanelClient(); else sh.OpenManageuser();
        });
        Btn(logout, "NO", () => logout.SetActive(false));
        var sorting = Panel("SortingPanel", "SORT", true);
        // Each tuple gives the button label, the sort key passed to ScreenHandler and the name of
        // its image child.
        foreach (var (label, sort, image) in new[] { ("DEFAULT", "Default", "imgDefault"), ("A-Z", "Ascending", "imgAtoZ"), ("Z-A", "Descending", "imgZtoA"), ("TOP ADDED", "TopAdded", "imgTopAdded") })
        {
            var button = Btn(sorting, label, () => { sh.SortCategoryChannelsMoviesSeries(sort); sorting.SetActive(false); });
            Obj(image, button.gameObject).AddComponent<Image>();
            // Only the TOP ADDED button is renamed, to match the SortTopAdded field; its label
            // stays TOP ADDED.
            if (sort == "TopAdded") button.gameObject.name = "SortTopAdded";
        }
        Obj("umpPlayerObj_Mov", canvas, false); Obj("umpPlayerObj_Live", canvas, false);
        Label(Obj("LoaderPanel", canvas, false), "LoaderText", "Loading...");
        Templates();
        // Objects of the scene that ScreenHandler holds but no job of this code uses (player, subtitles, audio tracks).
        var unused = Obj("Unused", canvas, false);
        // Built under an inactive holder, they never render, but Wire still finds them because All
        // walks inactive objects too.
        foreach (var name in new[] { "AudioList_Parent", "AudioTemplate", "NoAudioFound", "SubtitleList_Parent", "SubtitleTemplate", "NoSubtitleFound",
            "Epg_StartImg", "Epg_EndImg", "Epg_TitleImg", "Epg_Descimg", "ExitPopup", "Grid_Parent", "MovieListTemplate", "MovieList_Parent", "NoRecordFoundPlayer", "SeasonListTemplate", "SeasonList_Parent" })
            Obj(name, unused);

        // Wired with the whole canvas as scope; api is not in this list.
        foreach (var c in new Component[] { gc, ui, sh, main.GetComponent<Loader>() }) Wire(c, canvas);
        main.SetActive(true);
    }

    // The row and item templates, under an inactive holder.
    void Templates()
    {
        // The holder is inactive, so templates never render, but they are still under the canvas
        // for lookups by name.
        var holder = Obj("Templates", canvas, false);
        var user = Row(holder, "ManageUserListTemplate", typeof(ManageUser));
        // Buttons with a null action get no listener; the renames make the objects match the
        // template's field names.
        Btn(user, "", null).gameObject.name = "UserName"; Label(user, "ServerUrl"); Btn(user, "DELETE", null).gameObject.name = "btnDelete";
        // These three templates share one component type and the same children.
        foreach (var name in new[] { "ChannelTemplate", "CatchupChannelTemplate", "CatchupDateLISTTemplate" })
        {
            var row = Row(holder, name, typeof(Categorys));
            Btn(row, "", null).gameObject.name = "CategoryName"; Label(row, "ChannelCount");
        }
        foreach (var name in new[] { "ChannelLISTTemplate", "CatchupChannelLISTTemplate", "CatchupLISTTemplate" })
        {
            var row = Row(holder, name, typeof(CateegoryTemplate));
            Obj("ChannelIcon", row).AddComponent<Image>(); Btn(row, "", null).gameObject.name = "ChannelName";
            Label(row, "StartTime"); Label(row, "EndTime");
        }
        foreach (var name in new[] { "EpgStartTemplate", "EpgEndTimeTemplate", "EpgTitleTemplate", "EpgDescTemplate" })
            Label(Row(holder, name, typeof(EpgTemplate)), "EpgText");
        var movieRow = Row(holder, "MovieListTemplate_category", typeof(movieCategory));
        Label(movieRow, "CategoryName"); Obj("ScrollView", movieRow).AddComponent<IPTVScroolView_MovieCategory>(); Btn(movieRow, "MORE", null).gameObject.name = "btnMore";
        Btn(holder, "", null).gameObject.name = "ItemTemplate";
        // Each template's scripts are wired with their own row as the scope, so a name used in
        // several rows resolves to that row's child. For example, CategoryName is both a button in
        // ChannelTemplate and a label in MovieListTemplate_category. Descendants includes the row
        // itself, so the component added by Row is wired as well.
        foreach (Transform row in holder.transform)
            foreach (var c in Descendants(row.gameObject).SelectMany(g => g.GetComponents<MonoBehaviour>())) Wire(c, row.gameObject);
        // Grid is not under the holder, so its scroll view is wired separately, against the
        // canvas.
        var gridView = All().First(g => g.name == "Grid").GetComponent<IPTVScroolView_MovieCategory>();
        Wire(gridView, canvas);
        // The private blnGrid field is set by reflection, and only on the Grid's instance; the
        // scroll view inside MovieListTemplate_category is left as it is.
        typeof(IPTVScroolView_MovieCategory).GetField("blnGrid", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(gridView, true);
    }

    /// <summary>
    /// The component type is only known at run time, so the parameterless generic AddComponent is
    /// closed over it and invoked through reflection.
    /// </summary>
    GameObject Row(GameObject holder, string name, Type component)
    {
        var row = Obj(name, holder);
        typeof(GameObject).GetMethod("AddComponent", Type.EmptyTypes).MakeGenericMethod(component).Invoke(row, null);
        return row;
    }

    /// <summary>
    /// The cast expects every transform to be a RectTransform; every object gets the same 1000 by
    /// 160 rect, and it is parented before its active state is set.
    /// </summary>
    static GameObject Obj(string name, GameObject parent, bool active = true)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent.transform);
        ((RectTransform)g.transform).rect = new Rect(0, 0, 1000, 160);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// The heading label is named after the panel, e.g. ManageUserPanelHeading showing USERS.
    /// </summary>
    GameObject Panel(string name, string heading, bool popup = false)
    {
        var panel = Obj(name, canvas, false);
        if (!popup) fullScreen.Add(panel);
        if (heading != null) Label(panel, name + "Heading", heading);
        return panel;
    }

    /// <summary>
    /// The object's name is what Wire and Find match, while its text is what Render prints.
    /// </summary>
    static Text Label(GameObject parent, string name, string text = "")
    {
        var label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    // An empty-state text, hidden until a list builder shows it.
    static void Empty(GameObject parent, string name, string text) => Label(parent, name, text).gameObject.SetActive(false);

    /// <summary>
    /// A button is a Text object whose name and text are both the label, e.g. LOGIN; Click matches
    /// on the text. The Action is wrapped in a lambda to fit the onClick listener, and a null
    /// action adds none.
    /// </summary>
    static Button Btn(GameObject parent, string label, Action onClick)
    {
        var button = Label(parent, label, label).gameObject.AddComponent<Button>();
        if (onClick != null) button.onClick.AddListener(() => onClick());
        return button;
    }

    /// <summary>
    /// The name given is the one the type command looks for.
    /// </summary>
    static void Input(GameObject parent, string name) => Obj(name, parent).AddComponent<InputField>();

    /// <summary>
    /// A list parent with a GridLayoutGroup, under which row objects go.
    /// </summary>
    static GameObject List(GameObject parent, string name)
    {
        var list = Obj(name, parent);
        list.AddComponent<GridLayoutGroup>();
        return list;
    }

    // A search toggle, its box (a child of the list panel) with a clear icon, wired as the scene is.
    static void Search(GameObject panel, string box, Action toggle, Action changed, string clear, Action onClear)
    {
        // The box starts inactive, so it can't be typed into until the toggle shows it; any edit
        // calls changed and ignores the new value.
        Btn(panel, "SEARCH", toggle);
        var field = Obj(box, panel, false).AddComponent<InputField>();
        field.onValueChanged.AddListener(_ => changed());
        // The clear button is the field's first child, which the next line hides so the icon
        // starts hidden.
        Btn(field.gameObject, "CLEAR", onClear).gameObject.name = clear;
        field.transform.GetChild(0).gameObject.SetActive(false);
    }
    #endregion

    #region Wiring
    /// <summary>
    /// The order is pre-order, root first, and it includes inactive objects, so wiring reaches
    /// hidden panels and templates; the first match by name is the one highest and earliest in the
    /// tree.
    /// </summary>
    static IEnumerable<GameObject> Descendants(GameObject root) =>
        new[] { root }.Concat(root.transform.Cast<Transform>().SelectMany(c => Descendants(c.gameObject)));

    IEnumerable<GameObject> All() => Descendants(canvas);

    /// <summary>Assigns each Unity-typed field of c from the object of that name, in scope first.</summary>
    void Wire(Component c, GameObject scope)
    {
        // The walk goes up the class chain and stops at MonoBehaviour. DeclaredOnly reads each
        // level's fields once, including private fields of base classes.
        for (var t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                // A field whose scene object has another name is looked up by that name; for
                // example, the Menu field looks for MenuPanel.
                var name = SceneNames.GetValueOrDefault(f.Name, f.Name);
                // Every Font[] field gets both fonts in the order ProgrammeFont, HeaderFont,
                // whatever its name.
                if (f.FieldType == typeof(Font[])) f.SetValue(c, new[] { (Font)assets["ProgrammeFont"], (Font)assets["HeaderFont"] });
                else if (f.FieldType == typeof(Sprite[]) && f.Name == "ToggleImg") f.SetValue(c, new[] { (Sprite)assets["selected"], (Sprite)assets["unselected"] });
                else if (f.FieldType == typeof(Sprite) && f.Name == "EpgChannelImageBlank") f.SetValue(c, assets["blank"]);
                else if (typeof(GameObject).IsAssignableFrom(f.FieldType) || typeof(Component).IsAssignableFrom(f.FieldType))
                {
                    // The lookup tries the scope first, then the whole canvas. When no object has
                    // the name, the field is left as it was. For a component-typed field, the
                    // component of that type is taken from the object found.
                    var target = Descendants(scope).FirstOrDefault(g => g.name == name) ?? All().FirstOrDefault(g => g.name == name);
                    if (target != null) f.SetValue(c, f.FieldType == typeof(GameObject) ? target : target.GetComponent(f.FieldType));
                }
            }
    }
    #endregion

    #region Commands
    /// <summary>Runs one typed command, then frames until idle; returns what to print.</summary>
    public string Execute(string line)
    {
        // Splitting with RemoveEmptyEntries means runs of spaces count as one and a blank line
        // prints nothing.
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        string rest = string.Join(" ", words.Skip(1));
        // type sets the text to the remaining words joined by single spaces, or to the empty text
        // if none follow. pick needs an integer index, and anything unmatched gets the help text
        // as its error.
        string error = words[0] switch
        {
            "click" => Click(rest),
            "type" when words.Length > 1 => Find<InputField>(words[1], f => f.text = string.Join(" ", words.Skip(2))),
            "pick" when words.Length > 2 && int.TryParse(words[2], out int n) => Find<Dropdown>(words[1], d => d.value = n),
            "show" => null,
            _ => "Commands: click LABEL [N] | type NAME [TEXT] | pick NAME N | show | quit",
        };
        // Frames still run after an error, so work queued earlier goes on.
        FrameLoop.RunUntilIdle();
        // On an error only the message is printed, not the screen.
        return error != null ? error + "\n" : Render();
    }

    /// <summary>
    /// "click BACK 2" presses the second visible BACK in drawing order. The full text is tried as a
    /// label first, so a label ending in a number still matches.
    /// </summary>
    string Click(string rest)
    {
        var words = rest.Split(' ');
        int n = 1;
        // Only buttons that Visible yields can be clicked.
        var buttons = Visible().Select(v => v.g).Where(g => g.GetComponent<Button>() != null).ToList();
        // The trailing number is taken as an index only when no visible button has the full text
        // as its label; otherwise n stays 1. The else restores 1 because a failed TryParse leaves
        // n at 0.
        if (!buttons.Any(b => b.GetComponent<Text>().text == rest) && words.Length > 1 && int.TryParse(words[^1], out n))
            rest = string.Join(" ", words[..^1]);
        else n = 1;
        // An index of 0 or below, or one past the matches, gives null and so the "No button"
        // message.
        var match = buttons.Where(b => b.GetComponent<Text>().text == rest).ElementAtOrDefault(n - 1);
        if (match == null) return "No button " + rest + (n > 1 ? " " + n : "");
        // Invoking the onClick event runs its listeners at once; the frames they trigger run
        // afterwards in Execute.
        match.GetComponent<Button>().onClick.Invoke();
        return null;
    }

    string Find<T>(string name, Action<T> act) where T : Component
    {
        // The first visible object with that name is used, so a hidden input field or dropdown
        // can't be reached.
        var target = Visible().Select(v => v.g).FirstOrDefault(g => g.name == name)?.GetComponent<T>();
        if (target == null) return "No " + typeof(T).Name + " " + name;
        act(target);
        return null;
    }

    /// <summary>The active objects not covered by a later full-screen panel, in drawing order, with their depth.</summary>
    IEnumerable<(GameObject g, int depth)> Visible()
    {
        // The top panel is the last active full-screen child of the canvas in sibling order, which
        // is the order Layout created them in. If both DashBoardPanel and EpgPanel are active,
        // only EpgPanel is walked. Non-panel children such as TopBar and popups are always walked.
        var top = canvas.transform.Cast<Transform>().Select(t => t.gameObject).LastOrDefault(g => g.activeSelf && fullScreen.Contains(g));
        // Inactive subtrees and covered panels are pruned whole; depth starts at 0 for the
        // canvas's children.
        IEnumerable<(GameObject, int)> Walk(GameObject g, int depth) =>
            !g.activeSelf || (fullScreen.Contains(g) && g != top) ? Enumerable.Empty<(GameObject, int)>()
            : new[] { (g, depth) }.Concat(g.transform.Cast<Transform>().SelectMany(c => Walk(c.gameObject, depth + 1)));
        return canvas.transform.Cast<Transform>().SelectMany(c => Walk(c.gameObject, 0));
    }

    /// <summary>Every visible object that shows something, indented by depth.</summary>
    public string Render()
    {
        var screen = new StringBuilder();
        foreach (var (g, depth) in Visible())
        {
            // Checks run in order: button, input field, dropdown, non-empty text, sprite image. A
            // dropdown brackets its selected option, size tags are stripped from text, and a
            // sprite with an empty name shows its size, e.g. <50x50>. An object matching none is
            // skipped.
            string shown = g.GetComponent<Button>() != null ? "(" + g.GetComponent<Text>().text + ")"
                : g.GetComponent<InputField>() is InputField f ? g.name + ": [" + f.text + "]"
                : g.GetComponent<Dropdown>() is Dropdown d ? g.name + ": " + string.Join(" ", d.options.Select((o, i) => i == d.value ? "[" + o.text + "]" : o.text))
                : g.GetComponent<Text>() is Text t && t.text != "" ? Regex.Replace(t.text, "</?size[^>]*>", "")
                : g.GetComponent<Image>() is Image im && im.sprite != null ? "<" + (im.sprite.name != "" ? im.sprite.name : im.sprite.rect.width + "x" + im.sprite.rect.height) + ">"
                : null;
            // Each depth level adds two spaces of indentation.
            if (shown != null) screen.Append(new string(' ', depth * 2)).AppendLine(shown);
        }
        return screen.ToString();
    }
    #endregion
}
