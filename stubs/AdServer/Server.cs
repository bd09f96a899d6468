// Stand-in for the game's ad and score servers (they can't be had here): a tiny HTTP proxy on
// 127.0.0.1 that answers the game's WWW requests from a local ads folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace AdServer
{
    public class Server
    {
        private readonly string adsFolder;
        private TcpListener listener;

        public Server(string adsFolder)
        {
            this.adsFolder = adsFolder;
        }

        // 0 = any free port; returns the bound port.
        public int Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Task.Run(AcceptLoop);
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        public void Stop()
        {
            listener?.Stop();
        }

        private async Task AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try { client = await listener.AcceptTcpClientAsync(); }
                catch (Exception) { return; } // listener stopped
                _ = Task.Run(() => Handle(client));
            }
        }

        // One request per connection.
        private void Handle(TcpClient client)
        {
            using (client)
            using (var stream = client.GetStream())
            {
                try
                {
                    var reader = new StreamReader(stream, Encoding.ASCII, false, 1024, true);
                    // Method, target and version; the target is everything between the first and last space.
                    var request = reader.ReadLine() ?? "";
                    int first = request.IndexOf(' '), last = request.LastIndexOf(' ');
                    string host = null, line;
                    while (!string.IsNullOrEmpty(line = reader.ReadLine()))
                    {
                        if (line.StartsWith("Host:", StringComparison.OrdinalIgnoreCase)) host = line.Substring(5).Trim();
                    }
                    if (first < 0 || last <= first) { Send(stream, 400, "text/plain", Encoding.ASCII.GetBytes("Bad Request")); return; }
                    // Absolute form as sent to a proxy, or origin form with a Host header.
                    var target = request.Substring(first + 1, last - first - 1);
                    var url = target.StartsWith("/") ? "http://" + (host ?? "localhost") + target : target;
                    var code = Answer(stream, new Uri(url));
                    Console.WriteLine(request.Substring(0, first) + " " + url + " -> " + code);
                }
                catch (Exception e)
                {
                    Console.WriteLine("request failed: " + e.Message);
                }
            }
        }

        private int Answer(Stream stream, Uri uri)
        {
            var name = Uri.UnescapeDataString(uri.AbsolutePath.Substring(uri.AbsolutePath.LastIndexOf('/') + 1));
            var query = ParseQuery(uri.Query);
            if (name == "uploadscore.php")
            {
                var fields = new List<string>();
                foreach (var pair in query) fields.Add(pair.Key + "=" + pair.Value);
                Console.WriteLine("score upload: " + string.Join(" ", fields));
                return Send(stream, 200, "text/plain", Encoding.ASCII.GetBytes("OK"));
            }
            string file, type;
            if (name == "adcolony2.php")
            {
                var zone = query.Find(p => p.Key == "zone").Value;
                file = "zone" + zone + ".xml";
                type = "text/xml";
            }
            else
            {
                file = name;
                type = name.EndsWith(".png", StringComparison.OrdinalIgnoreCase) ? "image/png" : "application/octet-stream";
            }
            var path = Path.Combine(adsFolder, file);
            if (!File.Exists(path))
            {
                return Send(stream, 404, "text/plain", Encoding.ASCII.GetBytes("Not Found"));
            }
            return Send(stream, 200, type, File.ReadAllBytes(path));
        }

        // Query values URL-decoded, in the order they come.
        private static List<KeyValuePair<string, string>> ParseQuery(string query)
        {
            var pairs = new List<KeyValuePair<string, string>>();
            foreach (var part in query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                var eq = part.IndexOf('=');
                var key = eq < 0 ? part : part.Substring(0, eq);
                var value = eq < 0 ? "" : part.Substring(eq + 1);
                pairs.Add(new KeyValuePair<string, string>(WebUtility.UrlDecode(key), WebUtility.UrlDecode(value)));
            }
            return pairs;
        }

        private static int Send(Stream stream, int code, string type, byte[] body)
        {
            var reason = code == 200 ? "OK" : code == 404 ? "Not Found" : "Bad Request";
            var head = "HTTP/1.1 " + code + " " + reason + "\r\nContent-Type: " + type + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
            var bytes = Encoding.ASCII.GetBytes(head);
            stream.Write(bytes, 0, bytes.Length);
            stream.Write(body, 0, body.Length);
            return code;
        }
    }

    public class Program
    {
        public static void Main(string[] args)
        {
            int port = 8080;
            string ads = null;
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--port") port = int.Parse(args[++i]);
                else if (args[i] == "--ads") ads = args[++i];
            }
            // Default: the shipped ads folder, copied beside the executable.
            if (ads == null) ads = Path.Combine(AppContext.BaseDirectory, "ads");
            var server = new Server(Path.GetFullPath(ads));
            var bound = server.Start(port);
            Console.WriteLine("ad server listening on 127.0.0.1:" + bound);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
