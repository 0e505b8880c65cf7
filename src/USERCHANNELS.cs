using System.Collections.Generic;

/// <summary>
/// The current user's lists as loaded from the panel; each category holds its own streams.
/// </summary>
public class USERCHANNELS
{
    public List<Categories> categories_LiveStream = new List<Categories>();
    public List<AvailableChannel> available_channels_LiveStream = new List<AvailableChannel>();
    public List<Categories> categories_Movie = new List<Categories>();
    public List<AvailableChannel> available_channele_Movie = new List<AvailableChannel>();
    public List<Categories> categories_SeriesStream = new List<Categories>();
    public List<AvailableChannel_Stream> available_channels_SeriesStream = new List<AvailableChannel_Stream>();
    // One entry a season of the series last opened.
    public List<Categories> categories_Seasons = new List<Categories>();
}
