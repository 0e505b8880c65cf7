using System.Collections.Generic;
using frame8.ScrollRectItemsAdapter;
using OneP.Samples;

/// <summary>
/// The movie and series grid. Reload rebuilds its item views from whichever list was assigned
/// last, through the item list on the same object.
/// </summary>
public class IPTVMovieInfinity : SingletonMono<IPTVMovieInfinity>
{
    List<AvailableChannel> _moviesChannel = new List<AvailableChannel>();
    List<AvailableChannel_Stream> _series = new List<AvailableChannel_Stream>();
    bool blnSeries;

    public List<AvailableChannel> MoviesChannel
    {
        get { return _moviesChannel; }
        set { _moviesChannel = value; blnSeries = false; }
    }

    public List<AvailableChannel_Stream> Series
    {
        get { return _series; }
        set { _series = value; blnSeries = true; }
    }

    public void Reload()
    {
        IPTVScroolView_MovieCategory view = GetComponent<IPTVScroolView_MovieCategory>();
        if (blnSeries)
        {
            view.Init(_series.ToArray());
            view.OnItemCountChangeRequested(_series.Count);
        }
        else
        {
            view.Init(_moviesChannel.ToArray());
            view.OnItemCountChangeRequested(_moviesChannel.Count);
        }
    }
}
