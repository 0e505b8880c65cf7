using System.Collections.Generic;

/// <summary>
/// One saved user: the panel's answer to the login call plus the sort choices. Stored by
/// DataHandler under username + server url.
/// </summary>
public class USERDATA
{
    public UserInfo user_info = new UserInfo();
    public ServerInfo server_info = new ServerInfo();
    public SortData SortData = new SortData();

    public class UserInfo
    {
        public string username = "";
        public string password = "";
        public int auth;
        public string status = "";
        public string exp_date = "";
        public string is_trial = "0";
        public string active_cons = "0";
        public string created_at = "0";
        public string max_connections = "0";
    }

    public class ServerInfo
    {
        // The server url the user logged in with.
        public string url = "";
    }
}

/// <summary>
/// The saved sort choice of each list: "Default", "Ascending", "Descending" or "TopAdded".
/// </summary>
public class SortData
{
    public string SortChannelCategory = "Default";
    public string SortChannels = "Default";
    public string SortMovies = "Default";
    public string SortSeries = "Default";
    public string SortEpisode = "Default";
    public string SortMovieGrid = "Default";
    public string SortSeriesgrid = "Default";
}
