/// <summary>
/// One guide entry; start and stop as XMLTV gives them, "yyyyMMddHHmmss +hhmm".
/// </summary>
public class programme
{
    public string channel = "";
    public string start = "";
    public string stop = "";
    public string title = "";
    public string desc = "";
}
