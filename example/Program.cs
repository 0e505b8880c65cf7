// The start: builds the scene, then reads commands from standard input and prints the screen.
using UnityEngine;

namespace Example;

/// <summary>
/// Flags are read in pairs with the next argument, so the data folder exists and the portals are
/// known before the scene is built.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        var portals = new List<string>();
        // The loop stops before the last argument so args[i + 1] always exists; a --portal or
        // --data given last is ignored.
        for (int i = 0; i < args.Length - 1; i++)
        {
            // Each --portal value becomes one option of the client login's portal dropdown, in the
            // order given.
            if (args[i] == "--portal") portals.Add(args[i + 1]);
            if (args[i] == "--data") Application.persistentDataPath = Path.GetFullPath(args[i + 1]);
        }
        Directory.CreateDirectory(Application.persistentDataPath);
        var scene = Scene.Build(portals, args.Contains("--client"));
        Console.Write(scene.Render());
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.WriteLine("----");
            Console.Write(scene.Execute(line));
        }
    }
}
