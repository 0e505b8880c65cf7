using System.Collections.Generic;

/// <summary>
/// A live, movie or series category, or a season, with the streams or episodes it holds.
/// </summary>
public class Categories
{
    public string category_id = "";
    public string category_name = "";
    public List<AvailableChannel> availableChannel = new List<AvailableChannel>();
    public List<AvailableChannel_Stream> availableChannel_Stream = new List<AvailableChannel_Stream>();
    public List<Episode> availableEpisode = new List<Episode>();
}
