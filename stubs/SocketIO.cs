// Stand-in for the Unity socket.io plugin (SocketIOComponent, SocketIOEvent, JSONObject). It hands
// on to the NuGet package SocketIOClient, a real socket.io client: it connects to url when it
// starts and reconnects by itself; events from the server are queued and dispatched to the On
// handlers in Update, on the main thread.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using UnityEngine;

namespace SocketIO
{
    public class SocketIOComponent : MonoBehaviour
    {
        public string url = "http://127.0.0.1:3000";

        SocketIOClient.SocketIO client;
        Task sending = Task.CompletedTask;
        readonly ConcurrentQueue<SocketIOEvent> received = new ConcurrentQueue<SocketIOEvent>();
        readonly Dictionary<string, List<Action<SocketIOEvent>>> handlers = new Dictionary<string, List<Action<SocketIOEvent>>>();

        void Start()
        {
            client = new SocketIOClient.SocketIO(url, new SocketIOClient.SocketIOOptions { Reconnection = true, ReconnectionDelay = 1000 });
            client.OnAny((name, response) => received.Enqueue(new SocketIOEvent(name, response.GetValue(0))));
            client.ConnectAsync().ContinueWith(t => Console.WriteLine("socket: " + t.Exception.GetBaseException().Message), TaskContinuationOptions.OnlyOnFaulted);
        }

        void Update()
        {
            while (received.TryDequeue(out SocketIOEvent e))
            {
                if (!handlers.TryGetValue(e.name, out List<Action<SocketIOEvent>> list)) continue;
                foreach (Action<SocketIOEvent> handler in list.ToList())
                    Engine.Guard(() => handler(e), "socket handler for " + e.name);
            }
        }

        void OnDestroy()
        {
            Close();
        }

        public void On(string ev, Action<SocketIOEvent> callback)
        {
            if (!handlers.ContainsKey(ev)) handlers[ev] = new List<Action<SocketIOEvent>>();
            handlers[ev].Add(callback);
        }

        /// <summary>Sends the object's fields as one JSON object; sends go out in order.</summary>
        public void Emit(string ev, JSONObject data)
        {
            if (client == null || !client.Connected)
            {
                Console.WriteLine("socket: not connected, " + ev + " not sent");
                return;
            }
            Dictionary<string, object> payload = data.ToPayload();
            SocketIOClient.SocketIO c = client;
            sending = sending.ContinueWith(_ => c.EmitAsync(ev, payload)).Unwrap()
                .ContinueWith(t => Console.WriteLine("socket: " + t.Exception.GetBaseException().Message), TaskContinuationOptions.OnlyOnFaulted);
        }

        public void Close()
        {
            if (client == null) return;
            SocketIOClient.SocketIO c = client;
            client = null;
            // A closed socket stays closed: a reconnect that a dropped connection set off would
            // otherwise run into the disposal below.
            c.Options.Reconnection = false;
            // What was sent before goes out first.
            sending.ContinueWith(_ => c.DisconnectAsync()).Unwrap().ContinueWith(_ => c.Dispose());
        }
    }

    public class SocketIOEvent
    {
        public string name { get; private set; }
        public JSONObject data { get; private set; }
        readonly string raw;

        internal SocketIOEvent(string name, JsonElement element)
        {
            this.name = name;
            raw = element.GetRawText();
            data = JSONObject.From(element);
        }

        public override string ToString()
        {
            return "[SocketIOEvent: " + name + " " + raw + "]";
        }
    }
}

/// <summary>
/// A flat JSON object: fields added in order for a request; for a reply, the string indexer gives
/// a field (null when missing) and str gives a string value's text or a number's exact text.
/// </summary>
public class JSONObject
{
    public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

    public string str;
    readonly List<KeyValuePair<string, object>> fields = new List<KeyValuePair<string, object>>();
    readonly Dictionary<string, JSONObject> children = new Dictionary<string, JSONObject>();

    public JSONObject(Type t) { }

    public void AddField(string name, string val) { fields.Add(new KeyValuePair<string, object>(name, val)); }
    public void AddField(string name, int val) { fields.Add(new KeyValuePair<string, object>(name, val)); }
    public void AddField(string name, long val) { fields.Add(new KeyValuePair<string, object>(name, val)); }

    public JSONObject this[string key]
    {
        get { return children.TryGetValue(key, out JSONObject child) ? child : null; }
    }

    internal Dictionary<string, object> ToPayload()
    {
        var payload = new Dictionary<string, object>();
        foreach (KeyValuePair<string, object> f in fields) payload[f.Key] = f.Value;
        return payload;
    }

    internal static JSONObject From(JsonElement element)
    {
        var o = new JSONObject(Type.OBJECT);
        switch (element.ValueKind)
        {
            case JsonValueKind.Object:
                foreach (JsonProperty p in element.EnumerateObject()) o.children[p.Name] = From(p.Value);
                break;
            case JsonValueKind.String:
                o.str = element.GetString();
                break;
            case JsonValueKind.Null:
                break;
            default:
                o.str = element.GetRawText();
                break;
        }
        return o;
    }
}
