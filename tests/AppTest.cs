using System.Net;
using System.Net.Sockets;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests;

/// <summary>Each test: a temporary data folder, the panel stand-in on a free loopback port, the start's scene.</summary>
public abstract class AppTest : IDisposable
{
    protected readonly string Data = Directory.CreateTempSubdirectory("iptv").FullName;
    protected readonly PanelServer.PanelServer Panel;
    protected Scene App;
    protected string Screen;

    protected AppTest()
    {
        Application.persistentDataPath = Data;
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Panel = PanelServer.PanelServer.Start(port);
        Restart();
    }

    protected GameController Game => GameController.Instance;

    /// <summary>Builds the scene anew over the same data folder, as a restart of the app.</summary>
    protected void Restart(bool client = false) => Screen = (App = Scene.Build(new[] { Panel.BaseUrl }, client)).Render();

    protected string Do(params string[] commands)
    {
        foreach (var command in commands) Screen = App.Execute(command);
        return Screen;
    }

    protected string Login(string user = "demo", string password = "demo123") =>
        Do("type ServerUrl_InputField " + Panel.BaseUrl, "type UserName_InputField " + user, "type Password_InputField " + password, "click LOGIN");

    /// <summary>Logs in and chooses the user: the dashboard.</summary>
    protected string Dashboard(string user = "demo", string password = "demo123")
    {
        Login(user, password);
        return Do("click " + user);
    }

    /// <summary>Opens the sorting panel from the menu and chooses a sort.</summary>
    protected string Sort(string label)
    {
        if (!Screen.Contains("menuDropDown")) Do("click MENU");
        // The dropdown fires only when its value changes.
        if (Screen.Contains("[SORT]")) Do("pick menuDropDown 1", "click CANCEL");
        return Do("pick menuDropDown 2", "click " + label);
    }

    /// <summary>The screen's shown lines, without indentation.</summary>
    protected static string[] Lines(string screen) => screen.Split('\n').Select(l => l.Trim()).Where(l => l != "").ToArray();

    /// <summary>The screen on one line, "|" between its lines, for order checks.</summary>
    protected static string Flat(string screen) => string.Join("|", Lines(screen));

    public void Dispose()
    {
        Panel.Dispose();
        FrameLoop.Reset();
        Directory.Delete(Data, true);
    }
}
