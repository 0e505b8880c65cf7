/*
 * These are end-to-end tests that drive the app only through text commands ("click", "type",
 * "pick", "show") on the scene built by AppTest, and each checks the rendered screen text. Every
 * test starts from a new temporary data folder and a panel server on a free loopback port. Flat
 * joins the trimmed lines with "|", so a Contains on a flattened screen checks that those lines
 * appear next to each other and in that order. Restart rebuilds the scene over the same folder to
 * check what was saved. The tests run one at a time because the frame loop, PlayerPrefs and
 * GameController.Instance are static state shared by all of them.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests;

/// <summary>One test a job, run from the start as a user would.</summary>
public class JobTests : AppTest
{
    /// <summary>
    /// Saved users are keyed by the user name followed directly by the panel's base URL, with no
    /// separator in between.
    /// </summary>
    string Key(string user = "demo") => user + Panel.BaseUrl;

    [Fact]
    public void LogInListsSavedUsersAndRefusesAWrongPassword()
    {
        // A refused login saves nothing, so the user list is still empty when the good login that
        // follows is made.
        Assert.Contains("Invalid username or password", Login("demo", "nope"));
        Assert.Empty(DataHandler.GetUsersdata());
        // After a good login, the USERS screen shows the user as a button, with the panel URL on
        // the next line.
        Assert.Contains("USERS|(demo)|" + Panel.BaseUrl, Flat(Login()));
        Assert.Equal(new[] { Key() }, DataHandler.GetUsersdata().Keys);
    }

    [Fact]
    public void ChooseASavedUserThenDeleteIt()
    {
        Login();
        // Restart rebuilds the scene over the same data folder, so the user saved by Login has to
        // be listed again.
        Restart();
        Assert.Contains("(demo)", Do("show"));
        Assert.Contains("DASHBOARD|(LIVE TV)", Flat(Do("click demo")));
        Assert.Equal(3, Game.CurrentUserChannels.categories_LiveStream.Count);
        // Menu item 3 asks to log out, as SwitchPanels checks. After YES the user list is shown
        // again, where DELETE removes the user both from the screen and from the saved data.
        Do("click MENU", "pick menuDropDown 3", "click YES");
        Assert.DoesNotContain("(demo)", Do("click DELETE"));
        Assert.Empty(DataHandler.GetUsersdata());
    }

    [Fact]
    public void SwitchPanels()
    {
        Dashboard();
        Do("click MENU", "pick menuDropDown 3");
        Assert.Contains("Log out?", Screen);
        // Confirming the log-out goes back to the USERS screen.
        Assert.Contains("(MENU)|USERS|(demo)", Flat(Do("click MENU", "click YES")));
        Assert.Contains("ServerUrl_InputField", Do("click ADD USER"));
        Assert.Contains("(MENU)|USERS", Flat(Do("click BACK")));
        // Menu item 0 leads to the dashboard from inside the lists. The dropdown line shows its
        // options, with the chosen one in brackets, here DASHBOARD.
        Do("click demo", "click LIVE TV", "click MENU", "pick menuDropDown 0");
        Assert.Contains("[DASHBOARD] REFRESH SORT LOGOUT|DASHBOARD|(LIVE TV)", Flat(Screen));
    }

    [Fact]
    public void ClientLoginIsPrefilledFromTheLastOne()
    {
        // With client set, the start shows the client login, whose server dropdown lists the panel
        // URL.
        Restart(client: true);
        Assert.Contains("multiDnsDropdown: [" + Panel.BaseUrl + "]", Screen);
        Do("type ClientUserName_InputField demo", "type ClientPassword_InputField demo123");
        Assert.Contains("DASHBOARD|(LIVE TV)", Flat(Do("click LOGIN")));
        // After one client login, a second restart shows the fields prefilled with the last user
        // name and password.
        Restart(client: true);
        Assert.Contains("ClientUserName_InputField: [demo]|ClientPassword_InputField: [demo123]", Flat(Screen));
    }

    [Fact]
    public void LiveCategoriesFollowTheSavedSort()
    {
        Dashboard();
        // Each category is followed by its count on the next line, and the default order puts News
        // before Sports.
        Assert.Contains("LIVE TV|(News)|3|(Sports)|4|(BACK)", Flat(Do("click LIVE TV")));
        // Menu item 2 opens the sorting panel, which offers no TOP ADDED choice on the live
        // category list.
        Do("click MENU", "pick menuDropDown 2");
        Assert.DoesNotContain("(TOP ADDED)", Screen);
        Assert.Contains("(Sports)|4|(News)|3", Flat(Do("click Z-A")));
        // The Z-A order still applies after a restart, so the choice was saved.
        Restart();
        Assert.Contains("(Sports)|4|(News)|3", Flat(Do("click demo", "click LIVE TV")));
    }

    [Fact]
    public void ChannelsOfACategorySortSearchAndGoBack()
    {
        Dashboard();
        Do("click LIVE TV", "click News");
        // A <64x64> line is a logo image of that size, printed just ahead of the channel it
        // belongs to. City News shows none.
        Assert.Contains("LIVE TV | News|(SEARCH)|<64x64>|(World News)|<64x64>|(Business Daily)|(City News)", Flat(Screen));
        // The Sort helper first moves the dropdown off its current item when needed, because the
        // dropdown fires only when its value changes.
        Sort("Z-A");
        Assert.Contains("(World News)|(City News)|<64x64>|(Business Daily)", Flat(Screen));
        // Search ignores case: NEWS keeps World News and City News but drops Business Daily.
        Do("click SEARCH", "type InputFieldChannel NEWS");
        Assert.Contains("InputFieldChannel: [NEWS]|(CLEAR)|<64x64>|(World News)|(City News)|(BACK)", Flat(Screen));
        // When nothing matches, the list gives way to the "No channels found" message.
        Assert.Contains("No channels found", Do("type InputFieldChannel zzz"));
        // CLEAR empties the field and brings back the full list, still in the Z-A order chosen
        // above.
        Assert.Contains("InputFieldChannel: []|<64x64>|(World News)|(City News)|<64x64>|(Business Daily)|(BACK)", Flat(Do("click CLEAR")));
        Assert.Contains("LIVE TV|(News)", Flat(Do("click BACK")));
        Assert.Contains("LIVE TV | News|(SEARCH)|<64x64>|(World News)", Flat(Do("click News", "click BACK", "click News")));
    }

    [Fact]
    public void MovieAndSeriesCategoryLists()
    {
        Dashboard();
        // Flat adds no trailing "|", so one is appended to the screen. This lets "(BACK)|" match
        // only when BACK is the last line. ALL shows 8 because Action (4) and Comedy (4) add up to
        // 8, and FAVOURITES shows 0 since nothing has been marked.
        Assert.Contains("MOVIES|(ALL)|8|(FAVOURITES)|0|(Action)|4|(Comedy)|4|(BACK)|", Flat(Do("click MOVIES")) + "|");
        // Here too, ALL shows 3 because Drama (2) and Sci-Fi (1) add up to 3.
        Assert.Contains("SERIES|(ALL)|3|(FAVOURITES)|0|(Drama)|2|(Sci-Fi)|1|(BACK)", Flat(Do("click BACK", "click SERIES")));
    }

    [Fact]
    public void MoviesByCategorySortSearchAndEmptyText()
    {
        Dashboard();
        Do("click MOVIES", "click Action");
        // Each category row shows a few titles followed by MORE, and opening Action still lists
        // the Comedy row after it.
        Assert.Contains("Action|(Night Chase)|(Iron Harbor)|(Desert Run)|(Sky Raid)|(MORE)|Comedy|(Wedding Mix-up)", Flat(Screen));
        // TOP ADDED reorders the titles within each row, in Action and Comedy alike.
        Sort("TOP ADDED");
        Assert.Contains("Action|(Iron Harbor)|(Sky Raid)|(Night Chase)|(Desert Run)|(MORE)|Comedy|(Office Pets)|(Lucky Streak)|(Wedding Mix-up)|(Bad Chef)", Flat(Screen));
        // A search keeps only the rows that have a matching title, each with just those titles.
        // When none match, the rows give way to "No records found".
        Assert.Contains("(CLEAR)|Action|(Night Chase)|(MORE)|(BACK)", Flat(Do("click SEARCH", "type InputFieldMovie chase")));
        Assert.Contains("(CLEAR)|No records found|(BACK)", Flat(Do("type InputFieldMovie zzz")));
        // CATEGORIES returns to the movie category list, with its counts unchanged.
        Assert.Contains("MOVIES|(ALL)|8|(FAVOURITES)|0|(Action)|4|(Comedy)|4|(BACK)|", Flat(Do("click CATEGORIES")) + "|");
    }

    [Fact]
    public void SeriesByCategorySortAndSearch()
    {
        Dashboard();
        Assert.Contains("SERIES|(SEARCH)|Drama|(Harbor Lights)|(The Clinic)|(MORE)|Sci-Fi|(Orbit)", Flat(Do("click SERIES", "click Drama")));
        Sort("Z-A");
        Assert.Contains("Drama|(The Clinic)|(Harbor Lights)", Flat(Screen));
        // "orb" matches only Orbit, so only the Sci-Fi row remains.
        Assert.Contains("(CLEAR)|Sci-Fi|(Orbit)|(MORE)|(BACK)", Flat(Do("click SEARCH", "type InputFieldMovie orb")));
    }

    [Fact]
    public void MovieInfoAndBack()
    {
        Dashboard();
        Do("click MOVIES", "click Action", "click Desert Run");
        Assert.Contains("Desert Run|Two drivers race a storm across the desert.|(BACK)", Flat(Screen));
        // BACK from the info screen returns to the category rows.
        Assert.Contains("MOVIES|(SEARCH)|Action|(Night Chase)", Flat(Do("click BACK")));
    }

    [Fact]
    public void SeriesInfoEpisodesAndBack()
    {
        Dashboard();
        Do("click SERIES", "click Sci-Fi", "click Orbit");
        Assert.Contains("Orbit|The crew of a space station loses contact with Earth.|(EPISODES)", Flat(Screen));
        // Episodes are grouped under their seasons.
        Assert.Contains("Orbit|(SEARCH)|Season 1|(Launch)|(Silence)|Season 2|(Drift)|(Signal)|(BACK)", Flat(Do("click EPISODES")));
        // "dri" matches only Drift, so only Season 2 remains.
        Assert.Contains("(CLEAR)|Season 2|(Drift)|(BACK)", Flat(Do("click SEARCH", "type InputFieldMovie dri")));
        // Two BACKs lead to the series info with its EPISODES button, and one more leads to the
        // series rows.
        Assert.Contains("(EPISODES)", Do("click BACK", "click BACK"));
        Assert.Contains("SERIES|(SEARCH)|Drama|(Harbor Lights)", Flat(Do("click BACK")));
    }

    [Fact]
    public void GridOpensSearchesSortsAndGoesBack()
    {
        Dashboard();
        Do("click MOVIES", "click Comedy", "click MORE 2");
        // The grid opened from the Comedy row shows all four Comedy titles.
        Assert.Contains("(SEARCH)|(Wedding Mix-up)|(Office Pets)|(Bad Chef)|(Lucky Streak)|(BACK)", Flat(Screen));
        Sort("A-Z");
        // A-Z orders the four titles as Bad Chef, Lucky Streak, Office Pets, Wedding Mix-up.
        Assert.Contains("(Bad Chef)|(Lucky Streak)|(Office Pets)|(Wedding Mix-up)", Flat(Screen));
        // "PET" matches only Office Pets.
        Assert.Contains("(CLEAR)|(Office Pets)|(BACK)", Flat(Do("click SEARCH", "type InputFieldGrid PET")));
        Assert.Contains("No records found", Do("type InputFieldGrid zzz"));
        // Two BACKs lead from the grid to the movie rows.
        Assert.Contains("MOVIES|(SEARCH)|Action", Flat(Do("click BACK", "click BACK")));
    }

    [Fact]
    public void SortingIsSavedPerUserAndShownInTheMenu()
    {
        // The trial user is saved first, so that the sort chosen next can be shown to apply to
        // demo alone. ADD USER leaves the user list so that Dashboard can log in demo.
        Login("trial", "trial123");
        Do("click ADD USER");
        Dashboard();
        Do("click LIVE TV", "click News", "click MENU", "pick menuDropDown 2");
        // Each sort option is followed by <selected> or <unselected>, and a user starts on
        // DEFAULT.
        Assert.Contains("(DEFAULT)|<selected>|(A-Z)|<unselected>|(Z-A)|<unselected>|(TOP ADDED)|<unselected>", Flat(Screen));
        Assert.Contains("(City News)|<64x64>|(World News)|<64x64>|(Business Daily)", Flat(Do("click TOP ADDED")));
        // The sort is stored per user key: demo now has TopAdded, while trial keeps Default.
        Assert.Equal("TopAdded", DataHandler.GetUsersdata()[Key()].SortData.SortChannels);
        Assert.Equal("Default", DataHandler.GetUsersdata()[Key("trial")].SortData.SortChannels);
        // Clicking MENU while the menu is open closes it, so the dropdown is no longer on screen.
        Assert.DoesNotContain("menuDropDown", Do("click MENU"));
        // Menu item 1 asks to refresh the lists. After CANCEL, the sorting panel still shows TOP
        // ADDED as selected.
        Do("click MENU", "pick menuDropDown 1");
        Assert.Contains("Refresh live TV, movies and series?", Screen);
        Assert.Contains("(TOP ADDED)|<selected>", Flat(Do("click CANCEL", "pick menuDropDown 2")));
    }

    [Fact]
    public void ListsAreUpdatedWhenADayOld()
    {
        Dashboard();
        // A stamp two days old and an empty USERCHANNELS make LIVE TV reload the lists first. The
        // screen stays on the dashboard, the three categories are loaded again, and the stamp is
        // reset to within the last minute.
        PlayerPrefs.SetString("ChannelAutoUpdate", DateTime.Now.AddDays(-2).ToString());
        Game.CurrentUserChannels = new USERCHANNELS();
        Assert.Contains("DASHBOARD", Do("click LIVE TV"));
        Assert.Equal(3, Game.CurrentUserChannels.categories_LiveStream.Count);
        Assert.True(DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("ChannelAutoUpdate")) < TimeSpan.FromMinutes(1));
        // The second click, with fresh lists, opens the category list.
        Assert.Contains("LIVE TV|(News)", Flat(Do("click LIVE TV")));
    }

    [Fact]
    public void GuideOfAChannelAfterInstallingIt()
    {
        Dashboard();
        Do("click LIVE TV", "click News", "click World News");
        // Before installing, the guide shows no programmes and offers INSTALL EPG.
        Assert.Contains("World News|<64x64>|START|END|TITLE|DESCRIPTION|No programme guide found|(INSTALL EPG)", Flat(Screen));
        // Installing loads World News's programmes and writes EPGDATA.bin into the data folder.
        Assert.Contains("TITLE|DESCRIPTION|11-Dec-2026", Flat(Do("click INSTALL EPG")));
        Assert.Contains("|Morning News|The news of the morning.|", Flat(Screen));
        Assert.True(File.Exists(Path.Combine(Data, "EPGDATA.bin")));
        // City News has no programmes after the install, and its button now reads UPDATE EPG.
        Assert.Contains("City News|<blank>|START|END|TITLE|DESCRIPTION|No programme guide found|(UPDATE EPG)", Flat(Do("click CLOSE", "click City News")));
    }

    [Fact]
    public void CatchUpFromCategoriesToProgrammes()
    {
        Dashboard();
        // In catch up, News counts 2 channels and Sports counts 1.
        Assert.Contains("CATCH UP|(News)|2|(Sports)|1", Flat(Do("click CATCH UP")));
        Assert.Contains("(World News)|<64x64>|(Business Daily)|(BACK)", Flat(Do("click News")));
        // The dates are listed newest first, each followed by its number of programmes.
        Assert.Contains("(13-Dec-2026)|2|(12-Dec-2026)|2|(11-Dec-2026)|2|(BACK)", Flat(Do("click World News")));
        // A date lists its programmes, each with its start and end time.
        Assert.Contains("12-Dec-2026|(Morning News)|2026-12-12 08:00:00|2026-12-12 09:00:00|(Evening News)|2026-12-12 20:00:00", Flat(Do("click 12-Dec-2026")));
    }

    [Fact]
    public void AccountInfoAndBack()
    {
        Dashboard();
        // Each account label is followed by its value on the next line.
        Assert.Contains("Username:|demo|Account Status:|Active|Expiry Date:|Unlimited|Is Trial:|NO|Active Connection:|0", Flat(Do("click ACCOUNT")));
        Assert.Contains("Max Connection:|2", Flat(Screen));
        Assert.Contains("DASHBOARD", Do("click BACK"));
    }

    [Fact]
    public void AboutAndWebLinks()
    {
        Dashboard();
        Do("click ABOUT");
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        // OpenURL in the stub writes to Console.Out, so capturing that output checks both links.
        // The finally block restores the old writer even if a command throws.
        try { Do("click EMAIL", "click WEB TV"); }
        finally { Console.SetOut(console); }
        // Carriage returns are removed so that the check also holds where lines end in "\r\n".
        Assert.Equal("OpenURL mailto:help@vendor.example\nOpenURL https://www.vendor.example/clients/cart.php?gid=25\n", output.ToString().Replace("\r", ""));
        Assert.Contains("DASHBOARD", Do("click BACK"));
    }

    [Fact]
    public void ClockAndListCellSizes()
    {
        // By default the clock shows two-digit hours and minutes with no AM or PM.
        Assert.Contains(Lines(Screen), l => System.Text.RegularExpressions.Regex.IsMatch(l, @"^\d\d:\d\d$"));
        PlayerPrefs.SetString("PlayerTimeFormat", "hh");
        // With PlayerTimeFormat set to "hh", the clock switches to twelve-hour time with AM or PM
        // once "show" renders it again.
        Assert.Contains(Lines(Do("show")), l => System.Text.RegularExpressions.Regex.IsMatch(l, @"^\d\d:\d\d (AM|PM)$"));
        // Assert.Equal on floats is exact, so the code has to compute the same float expression:
        // 1000 / 2.15f, about 465.1, here and 1000 / 4.1f, about 243.9, below.
        Assert.Equal(1000 / 2.15f, Game.ScreenHandlerInstance.ChannelList_Parent.GetComponent<GridLayoutGroup>().cellSize.x);
        Assert.Equal(1000 / 4.1f, Game.ScreenHandlerInstance.Epg_Parent.GetComponent<GridLayoutGroup>().cellSize.x);
        // The stored width follows Screen.width, which is 1920 unless the host sets it.
        Assert.Equal(UnityEngine.Screen.width, Game.UIControllerInstance.intScreenWidth);
    }
}
