/*
 * Peer opens its own socket.io connection to the server at GAME_SERVER_URL and queues every "log"
 * event as a dictionary of string fields for Expect. The constructor returns only after the
 * "connected" reply. Registered then registers the account with password "secret1", state "31" and
 * city "0", and waits for OKRG. Expect drops replies with other codes, so a reply taken while
 * waiting for a different code is lost.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading;

/// <summary>
/// Another player: a plain socket.io client speaking the game's protocol to the stand-in server.
/// </summary>
public sealed class Peer : IDisposable
{
    readonly SocketIOClient.SocketIO client;
    readonly BlockingCollection<Dictionary<string, string>> replies = new BlockingCollection<Dictionary<string, string>>();
    public readonly string username;

    public Peer(string username)
    {
        this.username = username;
        // Must run before the URL is read, since EnsureStarted sets GAME_SERVER_URL.
        TestServer.EnsureStarted();
        client = new SocketIOClient.SocketIO(Environment.GetEnvironmentVariable("GAME_SERVER_URL"));
        client.On("log", response =>
        {
            var fields = new Dictionary<string, string>();
            foreach (JsonProperty p in response.GetValue(0).EnumerateObject()) fields[p.Name] = p.Value.GetString();
            replies.Add(fields);
        });
        client.ConnectAsync().Wait();
        Expect("connected");
    }

    /// <summary>A new registered player, logged in.</summary>
    public static Peer Registered(string username)
    {
        var peer = new Peer(username);
        peer.Emit("regusr", new { US = username, PW = "secret1", EM = "", OS = "31", CT = "0", CO = 0, GM = 0, LF = 0, CHK = "" });
        peer.Expect("OKRG");
        return peer;
    }

    public void Emit(string ev, object payload)
    {
        client.EmitAsync(ev, payload).Wait();
    }

    /// <summary>Waits for the reply with that code, skipping others; returns its fields.</summary>
    public Dictionary<string, string> Expect(string code, int timeoutMs = 5000)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        while (clock.ElapsedMilliseconds < timeoutMs)
        {
            // The 100 ms take timeout lets the loop check the deadline even when no reply comes.
            if (replies.TryTake(out Dictionary<string, string> reply, 100) && reply["log"] == code) return reply;
        }
        throw new TimeoutException("no " + code + " for " + username);
    }

    public void Dispose()
    {
        client.DisconnectAsync().Wait();
        client.Dispose();
    }
}
