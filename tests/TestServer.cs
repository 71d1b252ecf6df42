using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

/// <summary>
/// The stand-in game server (node stubs/server/server.js) on a free port, started once for the
/// test run; GAME_SERVER_URL points the game at it.
/// </summary>
public static class TestServer
{
    static Process server;

    public static void EnsureStarted()
    {
        if (server != null) return;
        int port = FreePort();
        server = Start(port);
        AppDomain.CurrentDomain.ProcessExit += (s, e) => server.Kill();
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + port);
    }

    public static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>A server process of its own on that port, ready when this returns; config (JSON) replaces entries of its table.</summary>
    public static Process Start(int port, string config = null)
    {
        string root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "stubs", "server", "server.js"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
        var start = new ProcessStartInfo("node", Path.Combine(root, "stubs", "server", "server.js")) { RedirectStandardOutput = true };
        start.Environment["PORT"] = port.ToString();
        if (config != null) start.Environment["SERVER_CONFIG"] = config;
        Process process = Process.Start(start);
        string line = process.StandardOutput.ReadLine();
        if (line == null || !line.Contains("listening")) throw new InvalidOperationException("the stand-in server did not start: " + line);
        return process;
    }
}
