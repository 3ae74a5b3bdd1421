// Stands in for the manga websites, the licence server and the statistics forms: a tiny HTTP/1.1 server reached as a proxy.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;

namespace MangaSites
{
    public static class Server
    {
        private static readonly object sync = new object();
        private static TcpListener listener;
        private static int port;
        private static List<Site> sites;

        public static int Start(int port)
        {
            lock (sync)
            {
                if (listener != null)
                {
                    return Server.port;
                }
                sites = typeof(Site).Assembly.GetTypes()
                    .Where(t => t.IsSubclassOf(typeof(Site)) && !t.IsAbstract)
                    .Select(t => (Site)Activator.CreateInstance(t))
                    .ToList();
                listener = new TcpListener(IPAddress.Loopback, port);
                listener.Start(100);
                Server.port = ((IPEndPoint)listener.LocalEndpoint).Port;
                TcpListener l = listener;
                Thread thread = new Thread(() => Accept(l));
                thread.IsBackground = true;
                thread.Name = "MangaSites";
                thread.Start();
                return Server.port;
            }
        }

        public static void Stop()
        {
            lock (sync)
            {
                if (listener != null)
                {
                    listener.Stop();
                    listener = null;
                }
            }
        }

        static void Main(string[] args)
        {
            int p = Start(args.Length > 0 ? int.Parse(args[0]) : 8080);
            Console.WriteLine("MangaSites on 127.0.0.1:" + p);
            Thread.Sleep(Timeout.Infinite);
        }

        private static void Accept(TcpListener l)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = l.AcceptTcpClient();
                }
                catch
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(o => Serve(client));
            }
        }

        private static void Serve(TcpClient client)
        {
            try
            {
                using (client)
                {
                    client.ReceiveTimeout = 30000;
                    NetworkStream stream = client.GetStream();
                    Request req = Read(stream);
                    if (req == null)
                    {
                        return;
                    }
                    Reply reply;
                    if (req.Method == "CONNECT")
                    {
                        // https through the proxy is not served: the tunnel is refused
                        reply = Reply.Text("access denied", "text/plain");
                        reply.Status = 403;
                    }
                    else
                    {
                        Site site = sites.FirstOrDefault(s => s.Hosts.Contains(req.Host.ToLowerInvariant()));
                        try
                        {
                            reply = site == null ? Reply.NotFound() : site.Handle(req) ?? Reply.NotFound();
                        }
                        catch (Exception ex)
                        {
                            reply = Reply.Text(ex.ToString(), "text/plain; charset=utf-8");
                            reply.Status = 500;
                        }
                    }
                    Write(stream, reply, req.Method == "HEAD");
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("MangaSites: " + ex.Message);
            }
        }

        private static string ReadLine(Stream stream)
        {
            List<byte> line = new List<byte>();
            int b;
            while ((b = stream.ReadByte()) != -1)
            {
                if (b == '\n')
                {
                    break;
                }
                if (b != '\r')
                {
                    line.Add((byte)b);
                }
            }
            if (b == -1 && line.Count == 0)
            {
                return null;
            }
            return Encoding.UTF8.GetString(line.ToArray());
        }

        private static Request Read(Stream stream)
        {
            string first = ReadLine(stream);
            if (string.IsNullOrEmpty(first))
            {
                return null;
            }
            string[] parts = first.Split(' ');
            Request req = new Request();
            req.Method = parts[0].ToUpperInvariant();
            string target = parts.Length > 1 ? parts[1] : "/";
            req.Headers = new NameValueCollection(StringComparer.OrdinalIgnoreCase);
            string line;
            while (!string.IsNullOrEmpty(line = ReadLine(stream)))
            {
                int colon = line.IndexOf(':');
                if (colon > 0)
                {
                    req.Headers.Add(line.Substring(0, colon).Trim(), line.Substring(colon + 1).Trim());
                }
            }
            if (string.Equals(req.Headers["Expect"], "100-continue", StringComparison.OrdinalIgnoreCase))
            {
                byte[] cont = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
                stream.Write(cont, 0, cont.Length);
            }
            byte[] body = new byte[0];
            int length;
            if (int.TryParse(req.Headers["Content-Length"], out length) && length > 0)
            {
                body = new byte[length];
                int read = 0;
                while (read < length)
                {
                    int n = stream.Read(body, read, length - read);
                    if (n <= 0)
                    {
                        break;
                    }
                    read += n;
                }
            }
            req.Body = Encoding.UTF8.GetString(body);
            if (req.Method == "CONNECT")
            {
                req.Url = new Uri("https://" + target + "/");
            }
            else if (target.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || target.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                req.Url = new Uri(target);
            }
            else
            {
                req.Url = new Uri("http://" + (req.Headers["Host"] ?? "localhost") + target);
            }
            req.Query = HttpUtility.ParseQueryString(req.Url.Query);
            string type = req.Headers["Content-Type"] ?? "";
            req.Form = type.StartsWith("application/x-www-form-urlencoded", StringComparison.OrdinalIgnoreCase)
                ? HttpUtility.ParseQueryString(req.Body)
                : new NameValueCollection();
            return req;
        }

        private static void Write(Stream stream, Reply reply, bool head)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("HTTP/1.1 ").Append(reply.Status).Append(' ').Append(Reason(reply.Status)).Append("\r\n");
            sb.Append("Content-Type: ").Append(reply.ContentType).Append("\r\n");
            sb.Append("Content-Length: ").Append(reply.Body.Length).Append("\r\n");
            foreach (string key in reply.Headers.AllKeys)
            {
                foreach (string value in reply.Headers.GetValues(key))
                {
                    sb.Append(key).Append(": ").Append(value).Append("\r\n");
                }
            }
            sb.Append("Proxy-Connection: close\r\n");
            sb.Append("Connection: close\r\n\r\n");
            byte[] header = Encoding.UTF8.GetBytes(sb.ToString());
            stream.Write(header, 0, header.Length);
            if (!head)
            {
                stream.Write(reply.Body, 0, reply.Body.Length);
            }
            stream.Flush();
        }

        private static string Reason(int status)
        {
            switch (status)
            {
                case 200: return "OK";
                case 301: return "Moved Permanently";
                case 302: return "Found";
                case 403: return "Forbidden";
                case 404: return "Not Found";
                case 500: return "Internal Server Error";
                default: return "Status";
            }
        }
    }
}
