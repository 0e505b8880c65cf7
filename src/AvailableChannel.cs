/// <summary>
/// A live channel or a movie, as the panel lists it.
/// </summary>
public class AvailableChannel
{
    public int stream_id;
    public string name = "";
    public string stream_icon = "";
    public string epg_channel_id = "";
    public string added = "";
    public string category_id = "";
    public int tv_archive;
}
