using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;

/// <summary>
/// Keeps the saved users, keyed by username + server url, in a JSON file in persistentDataPath.
/// </summary>
public static class DataHandler
{
    static string UsersPath
    {
        get { return Application.persistentDataPath + "/Users.json"; }
    }

    public static Dictionary<string, USERDATA> GetUsersdata()
    {
        if (!File.Exists(UsersPath))
        {
            return new Dictionary<string, USERDATA>();
        }
        return JsonMapper.ToObject<Dictionary<string, USERDATA>>(File.ReadAllText(UsersPath));
    }

    public static void SaveUsersdata(Dictionary<string, USERDATA> dictdata)
    {
        File.WriteAllText(UsersPath, JsonMapper.ToJson(dictdata));
    }
}
