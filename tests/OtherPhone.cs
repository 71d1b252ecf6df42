using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// The other phone of a Bluetooth match: a plain loopback endpoint speaking the line protocol of
/// the Bluetooth plugin stand-in (stubs/Bluetooth.cs), as a discoverable host or a joining phone.
/// </summary>
public sealed class OtherPhone : IDisposable
{
    TcpListener listener;
    TcpClient link;
    StreamReader reader;
    StreamWriter writer;
    readonly ManualResetEventSlim joined = new ManualResetEventSlim();

    public bool Joined { get { return joined.IsSet; } }

    /// <summary>Discoverable at the port: answers scans with its name until a phone joins.</summary>
    public static OtherPhone Host(int port, string name)
    {
        var phone = new OtherPhone();
        phone.listener = new TcpListener(IPAddress.Loopback, port);
        phone.listener.Start();
        Task.Run(() =>
        {
            while (true)
            {
                TcpClient client = phone.listener.AcceptTcpClient();
                var r = new StreamReader(client.GetStream());
                if (r.ReadLine() == "join")
                {
                    phone.Open(client, r);
                    return;
                }
                new StreamWriter(client.GetStream()) { AutoFlush = true }.WriteLine(name);
                client.Close();
            }
        });
        return phone;
    }

    /// <summary>Scans the port: the name of the phone discoverable there.</summary>
    public static string Scan(int port)
    {
        using (var client = new TcpClient("127.0.0.1", port))
        {
            new StreamWriter(client.GetStream()) { AutoFlush = true }.WriteLine("scan");
            return new StreamReader(client.GetStream()).ReadLine();
        }
    }

    /// <summary>Joins the phone discoverable at the port.</summary>
    public static OtherPhone Join(int port)
    {
        var phone = new OtherPhone();
        var client = new TcpClient("127.0.0.1", port);
        phone.Open(client, new StreamReader(client.GetStream()));
        phone.WriteLine("join");
        return phone;
    }

    void Open(TcpClient client, StreamReader r)
    {
        link = client;
        reader = r;
        writer = new StreamWriter(client.GetStream()) { AutoFlush = true };
        joined.Set();
    }

    public void WriteLine(string text)
    {
        writer.WriteLine(text);
    }

    /// <summary>The next line from the game's phone; null once the link is closed.</summary>
    public Task<string> ReadLineAsync()
    {
        return reader.ReadLineAsync();
    }

    public void Dispose()
    {
        listener?.Stop();
        link?.Close();
    }
}
