/// <summary>
/// One episode of a series season.
/// </summary>
public class Episode
{
    public string id = "";
    public int episode_num;
    public string title = "";
}
