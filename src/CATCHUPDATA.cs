using System.Collections.Generic;

/// <summary>
/// The panel's catch-up listing of one stream.
/// </summary>
public class CATCHUPDATA
{
    public List<Catchup> epg_listings = new List<Catchup>();
}
