// Stand-in for the phone's Bluetooth radio and the app's Java Bluetooth plugin, the methods of the
// app's activity that CoiGemScript calls: Discovery, searchNewDevice, searchPairedDevice,
// joinFun(address), stopThread, sendStringBluetooth(text), disableBlueTooth. Two phones are two
// runs of the player on one machine, linked over a loopback socket at the port of the setting
// BLUETOOTH_PORT (default 47800):
// - a discoverable phone (Discovery) listens on 127.0.0.1 at that port;
// - a scan (new or paired devices alike) asks whoever listens there for its name and reports it
//   as "127.0.0.1:PORT\n<name>" (the name is the machine's);
// - joinFun connects; then text goes both ways, one line per message.
// The first line a phone sends to a listening one says why it came: "scan" (the listener answers
// its name and hangs up) or "join" (the link stays up). Answers reach the scene's objects on the
// main thread, as the plugin's UnitySendMessage calls do: reciveOfJava ("started", "ntstarted",
// "connected"), AddNew and AddParied on "BluetoothConnect"; each line received goes to recMes on
// "BluetoothConnect" and to recMessage on "CoiGem".
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace UnityEngine
{
    static class BluetoothPlugin
    {
        // Touched on the main thread only; the worker threads post their results there.
        static TcpListener listener;
        static TcpClient link;
        static StreamWriter writer;

        internal static void Register(Dictionary<string, Action<object[]>> methods)
        {
            methods["Discovery"] = args => Discovery();
            methods["searchNewDevice"] = args => Scan("AddNew");
            methods["searchPairedDevice"] = args => Scan("AddParied");
            methods["joinFun"] = args => Join((string)args[0]);
            methods["stopThread"] = args => StopListening();
            methods["sendStringBluetooth"] = args => Send((string)args[0]);
            methods["disableBlueTooth"] = args => Close();
        }

        static int Port()
        {
            return int.Parse(Environment.GetEnvironmentVariable("BLUETOOTH_PORT") ?? "47800");
        }

        /// <summary>UnityPlayer.UnitySendMessage: the named object's method gets the text on the main thread.</summary>
        static void UnitySendMessage(string objectName, string method, string text)
        {
            Engine.Post(() => GameObject.Find(objectName)?.SendMessage(method, text));
        }

        static void Discovery()
        {
            Close();
            var l = new TcpListener(IPAddress.Loopback, Port());
            try
            {
                l.Start();
            }
            catch (SocketException)
            {
                UnitySendMessage("BluetoothConnect", "reciveOfJava", "ntstarted");
                return;
            }
            listener = l;
            UnitySendMessage("BluetoothConnect", "reciveOfJava", "started");
            Background(() => Accept(l));
        }

        /// <summary>Answers scans until a phone joins; ends when the listener is stopped.</summary>
        static void Accept(TcpListener l)
        {
            try
            {
                while (true)
                {
                    TcpClient client = l.AcceptTcpClient();
                    var reader = new StreamReader(client.GetStream());
                    string hello = reader.ReadLine();
                    if (hello == "join")
                    {
                        Engine.Post(() => Open(client, reader));
                        return;
                    }
                    var answer = new StreamWriter(client.GetStream());
                    answer.WriteLine(Environment.MachineName);
                    answer.Flush();
                    client.Close();
                }
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is IOException)
            {
                // stopped listening
            }
        }

        static void Scan(string report)
        {
            int port = Port();
            Background(() =>
            {
                try
                {
                    using (var client = new TcpClient("127.0.0.1", port))
                    {
                        var stream = client.GetStream();
                        var ask = new StreamWriter(stream);
                        ask.WriteLine("scan");
                        ask.Flush();
                        string name = new StreamReader(stream).ReadLine();
                        if (name != null) UnitySendMessage("BluetoothConnect", report, "127.0.0.1:" + port + "\n" + name);
                    }
                }
                catch (Exception e) when (e is SocketException || e is IOException)
                {
                    // no phone discoverable there
                }
            });
        }

        static void Join(string address)
        {
            string[] hostPort = address.Split(':');
            Background(() =>
            {
                try
                {
                    var client = new TcpClient(hostPort[0], int.Parse(hostPort[1]));
                    var hello = new StreamWriter(client.GetStream());
                    hello.WriteLine("join");
                    hello.Flush();
                    Engine.Post(() => Open(client, new StreamReader(client.GetStream())));
                }
                catch (SocketException e)
                {
                    Console.WriteLine("bluetooth: cannot connect to " + address + ": " + e.Message);
                }
            });
        }

        /// <summary>The link is up on this phone: lines are read on a thread of their own.</summary>
        static void Open(TcpClient client, StreamReader reader)
        {
            link = client;
            writer = new StreamWriter(client.GetStream()) { AutoFlush = true };
            Background(() =>
            {
                try
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        UnitySendMessage("BluetoothConnect", "recMes", line);
                        UnitySendMessage("CoiGem", "recMessage", line);
                    }
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException)
                {
                    // the link was closed
                }
            });
            UnitySendMessage("BluetoothConnect", "reciveOfJava", "connected");
        }

        static void Send(string text)
        {
            if (writer == null) return;
            try
            {
                writer.WriteLine(text);
            }
            catch (IOException)
            {
                // the other phone has gone
            }
        }

        static void StopListening()
        {
            listener?.Stop();
            listener = null;
        }

        static void Close()
        {
            StopListening();
            link?.Close();
            link = null;
            writer = null;
        }

        static void Background(ThreadStart body)
        {
            new Thread(body) { IsBackground = true }.Start();
        }
    }
}
