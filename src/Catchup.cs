/// <summary>
/// One archived programme; start and end as "yyyy-MM-dd HH:mm:ss".
/// </summary>
public class Catchup
{
    public string title = "";
    public string start = "";
    public string end = "";
    public int now_playing;
    public int has_archive;
}
