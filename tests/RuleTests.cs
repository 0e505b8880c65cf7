/*
 * These tests drive the app through the AppTest helpers: each one opens a screen, clicks or sorts,
 * and then checks the text that Flat gives for the screen, the saved preferences or the stored
 * user data. They cover when auto update runs, sort orders, guide time and description display,
 * account expiry, an unreachable server, and sort choices that are kept across logins.
 */
using UnityEngine;
using Xunit;

namespace Tests;

/// <summary>The rules the jobs rest on.</summary>
public class RuleTests : AppTest
{
    [Theory]
    // EPG flag, channel flag, age in days, EPGDATA.bin present -> list opened, channels refreshed, guide refreshed
    [InlineData(0, 0, 2, false, false, true, false)]
    [InlineData(0, 0, 2, true, false, true, true)]
    [InlineData(1, 0, 2, true, false, true, false)]
    [InlineData(0, 1, 2, true, false, false, true)]
    [InlineData(0, 1, 2, false, true, false, false)]
    [InlineData(1, 1, 2, true, true, false, false)]
    [InlineData(0, 0, 0, true, true, false, false)]
    public void AutoUpdateGate(int epgFlag, int channelFlag, int days, bool epgFile, bool opened, bool channels, bool guide)
    {
        Dashboard();
        PlayerPrefs.SetInt("PlayerAutoUpdateEpg", epgFlag);
        PlayerPrefs.SetInt("PlayerChannelAutoUpdate", channelFlag);
        // The time is set back by the given number of days plus one hour. A value of 2 is just
        // over two days old, and 0 is one hour old, which is the case where nothing is refreshed.
        PlayerPrefs.SetString("ChannelAutoUpdate", DateTime.Now.AddDays(-days).AddHours(-1).ToString());
        string epgPath = Path.Combine(Data, "EPGDATA.bin");
        // The file is only written when the row asks for it, so a row without the file always
        // expects no guide refresh.
        if (epgFile) File.WriteAllText(epgPath, "<tv></tv>");
        // Clearing the categories first means a count of 3 after the click can only come from a
        // channel refresh.
        Game.CurrentUserChannels.categories_Movie.Clear();
        Do("click MOVIES");
        Assert.Equal(opened, Screen.Contains("(FAVOURITES)"));
        Assert.Equal(channels, Game.CurrentUserChannels.categories_Movie.Count == 3);
        Assert.Equal(guide, epgFile && File.ReadAllText(epgPath).Contains("programme"));
    }

    [Fact]
    public void DefaultSortRestoresPanelOrder()
    {
        Dashboard();
        Do("click LIVE TV");
        Sort("Z-A");
        Do("click News");
        Sort("Z-A");
        Assert.Contains("(World News)|(City News)|<64x64>|(Business Daily)", Flat(Screen));
        // DEFAULT puts the items back in their loaded order, not the A-Z order. Going BACK and
        // sorting with DEFAULT again checks the outer list the same way.
        Assert.Contains("(World News)|<64x64>|(Business Daily)|(City News)", Flat(Sort("DEFAULT")));
        Do("click BACK");
        Assert.Contains("LIVE TV|(News)|3|(Sports)|4", Flat(Sort("DEFAULT")));
    }

    [Fact]
    public void EpisodeAndSeriesGridSorts()
    {
        Dashboard();
        Do("click SERIES", "click Drama", "click Harbor Lights", "click EPISODES");
        Assert.Contains("Season 1|(The Return)|(Low Tide)|Season 2|(Storm Warning)|(Open Water)|", Flat(Screen));
        // A-Z sorts the episodes within each season, and the season headers stay where they are.
        Assert.Contains("Season 1|(Low Tide)|(The Return)|Season 2|(Open Water)|(Storm Warning)|", Flat(Sort("A-Z")));
        Assert.Contains("Season 1|(The Return)|(Low Tide)|Season 2|(Storm Warning)|(Open Water)|", Flat(Sort("Z-A")));
        Do("click MENU", "click BACK", "click BACK", "click MORE");
        Assert.Contains("(SEARCH)|(Harbor Lights)|(The Clinic)|(BACK)", Flat(Screen));
        Assert.Contains("(SEARCH)|(The Clinic)|(Harbor Lights)|(BACK)", Flat(Sort("Z-A")));
        // TOP ADDED gives the same order as the unsorted grid.
        Assert.Contains("(SEARCH)|(Harbor Lights)|(The Clinic)|(BACK)", Flat(Sort("TOP ADDED")));
    }

    [Fact]
    public void GuideShiftsIntoLocalTimeAndCutsLongDescriptions()
    {
        Dashboard();
        PlayerPrefs.SetString("PlayerTimeFormat", "hh");
        Do("click LIVE TV", "click News", "click Business Daily", "click INSTALL EPG");
        // The guide time is given at +05:30 and must show in machine local time. The "hh" setting
        // gives a 12-hour clock with AM/PM.
        var start = new DateTimeOffset(2026, 12, 11, 18, 30, 0, TimeSpan.FromHours(5.5)).LocalDateTime;
        string full = "A long look at the day's markets: how shares, bonds and currencies moved, what the central banks said, and what traders expect for the coming week, with interviews and charts.";
        // The expected text is the first 149 characters of the description, followed by "...".
        string desc = full.Substring(0, 149) + "...";
        Assert.Contains(start.ToString("dd-MMM-yyyy hh:mm tt") + "|" + start.AddHours(1).ToString("dd-MMM-yyyy hh:mm tt") + "|Market Close|" + desc + "|", Flat(Screen));
    }

    [Fact]
    public void AccountShowsTrialAndExpiryDate()
    {
        Dashboard("trial", "trial123");
        string expiry = DateTimeOffset.FromUnixTimeSeconds(1814313600).LocalDateTime.ToString("MMMM dd,yyyy");
        Assert.Contains("Expiry Date:|" + expiry + "|Is Trial:|YES|", Flat(Do("click ACCOUNT")));
    }

    [Fact]
    public void UnreachableServerIsReportedAndNothingSaved()
    {
        // Disposing Panel before login makes the server unreachable.
        Panel.Dispose();
        Assert.Contains("Could not reach the server", Login());
        Assert.Empty(DataHandler.GetUsersdata());
    }

    [Fact]
    public void LoggingInAgainKeepsTheSortChoices()
    {
        Dashboard();
        Do("click LIVE TV");
        Sort("Z-A");
        Do("pick menuDropDown 3", "click YES", "click ADD USER");
        Login();
        // The user key is the username joined with BaseUrl. The Z-A choice made before logging in
        // again is expected to be stored as "Descending".
        Assert.Equal("Descending", DataHandler.GetUsersdata()["demo" + Panel.BaseUrl].SortData.SortChannelCategory);
    }
}
