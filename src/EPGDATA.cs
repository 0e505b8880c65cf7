using System.Collections.Generic;

/// <summary>
/// The programme guide (XMLTV) of the current user.
/// </summary>
public class EPGDATA
{
    public List<programme> epgProgramme = new List<programme>();
}
