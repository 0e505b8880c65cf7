/// <summary>
/// A series, as the panel lists it.
/// </summary>
public class AvailableChannel_Stream
{
    public int series_id;
    public string name = "";
    public string last_modified = "";
    public string category_id = "";
}
