// Stand-in for the game's hall-of-fame server: takes posted entries (.../halloffame/?nick=&text=&lives=...)
// and serves them as .../halloffame/messages.txt, three lines an entry (nick, lives, text), kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public class HallOfFameServer {
    readonly TcpListener listener;
    readonly List<string> lines = new List<string>();

    public HallOfFameServer(int port) {
        listener = new TcpListener(IPAddress.Loopback, port);
    }

    public int Start() {
        listener.Start();
        Task.Run(Accept);
        return ((IPEndPoint)listener.LocalEndpoint).Port;
    }

    public void Stop() {
        listener.Stop();
    }

    async Task Accept() {
        while (true) {
            TcpClient client;
            try { client = await listener.AcceptTcpClientAsync(); } catch (Exception) { return; }
            _ = Task.Run(() => Serve(client));
        }
    }

    void Serve(TcpClient client) {
        using (client) {
            var stream = client.GetStream();
            var reader = new StreamReader(stream, Encoding.UTF8);
            string requestLine = reader.ReadLine();
            while (!string.IsNullOrEmpty(reader.ReadLine())) { }
            if (requestLine == null) return;
            string[] parts = requestLine.Split(' ');
            string body = parts.Length > 1 ? Answer(parts[1]) : null;
            string status = body == null ? "404 Not Found" : "200 OK";
            byte[] bytes = Encoding.UTF8.GetBytes(body ?? "Not found");
            string head = "HTTP/1.1 " + status + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: "
                + bytes.Length + "\r\nConnection: close\r\n\r\n";
            stream.Write(Encoding.ASCII.GetBytes(head));
            stream.Write(bytes);
        }
    }

    // The body for a request target (a path, or an absolute URI through a proxy), or null for 404.
    string Answer(string target) {
        if (target.StartsWith("http://") || target.StartsWith("https://")) target = new Uri(target).PathAndQuery;
        int q = target.IndexOf('?');
        string path = q < 0 ? target : target.Substring(0, q);
        var query = new Dictionary<string, string>();
        if (q >= 0) {
            foreach (string pair in target.Substring(q + 1).Split('&')) {
                int eq = pair.IndexOf('=');
                if (eq > 0) query[pair.Substring(0, eq)] = WebUtility.UrlDecode(pair.Substring(eq + 1));
            }
        }
        lock (lines) {
            if (path.EndsWith("/halloffame/messages.txt")) return string.Join("\n", lines);
            if (!path.EndsWith("/halloffame/") || !query.ContainsKey("nick")) return null;
            // A line break inside a field would break the three-lines-an-entry file.
            foreach (string name in new[] { "nick", "lives", "text" }) {
                lines.Add((query.GetValueOrDefault(name) ?? "").Replace("\r", "").Replace('\n', ' '));
            }
            return "OK";
        }
    }
}

static class Program {
    static void Main(string[] args) {
        var server = new HallOfFameServer(args.Length > 0 ? int.Parse(args[0]) : 0);
        Console.WriteLine("listening on 127.0.0.1:" + server.Start());
        Thread.Sleep(Timeout.Infinite);
    }
}
