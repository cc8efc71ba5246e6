// Stand-in for the licence server (license2_regist_launcher.php): a tiny local HTTP server that refuses every key with {"result":"1"}.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace StandIn
{
    // 127.0.0.1에서 듣는다 (port 0이면 빈 포트); 모든 POST에 {"result":"1"}(유효하지 않은 키)로 답한다
    public sealed class LicenseServer : IDisposable
    {
        public const string Refusal = "{\"result\":\"1\"}";
        readonly TcpListener listener;
        readonly List<string> bodies = new List<string>();
        Task loop;

        public LicenseServer(int port = 0) { listener = new TcpListener(IPAddress.Loopback, port); }

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }
        // VB_HOST_MAP에 넣을 항목, 예: "license.example=127.0.0.1:5077"
        public string HostMapEntry(string hostName) { return hostName + "=127.0.0.1:" + Port; }
        // 받은 POST 본문들 (폼 필드 그대로, 예: "mac=&license_num=1234-...")
        public string[] ReceivedBodies { get { lock (bodies) return bodies.ToArray(); } }

        public LicenseServer Start()
        {
            listener.Start();
            loop = Task.Run(AcceptLoop);
            return this;
        }

        public void Stop()
        {
            try { listener.Stop(); } catch (SocketException) { }
            try { loop?.Wait(2000); } catch (AggregateException) { }
        }
        public void Dispose() { Stop(); }

        async Task AcceptLoop()
        {
            while (true)
            {
                TcpClient c;
                try { c = await listener.AcceptTcpClientAsync().ConfigureAwait(false); }
                catch (Exception) { return; }   // Stop()
                _ = Task.Run(() => Serve(c));
            }
        }

        async Task Serve(TcpClient c)
        {
            using (c)
            using (NetworkStream s = c.GetStream())
            {
                try
                {
                    s.ReadTimeout = 5000;
                    string head = ReadHead(s);
                    if (head == null) return;
                    string[] lines = head.Split("\r\n");
                    string method = lines[0].Split(' ')[0];
                    int length = 0;
                    foreach (string l in lines)
                        if (l.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) int.TryParse(l.Substring(15).Trim(), out length);
                    byte[] body = new byte[length];
                    for (int read = 0; read < length;)
                    {
                        int n = s.Read(body, read, length - read);
                        if (n <= 0) break;
                        read += n;
                    }
                    if (method == "POST")
                    {
                        lock (bodies) bodies.Add(Encoding.UTF8.GetString(body));
                        await Reply(s, "200 OK", "application/json", Refusal).ConfigureAwait(false);
                    }
                    else await Reply(s, "405 Method Not Allowed", "text/plain", "POST only").ConfigureAwait(false);
                }
                catch (IOException) { }
            }
        }

        // 빈 줄까지 머리를 읽는다
        static string ReadHead(Stream s)
        {
            var sb = new StringBuilder();
            int b;
            while ((b = s.ReadByte()) >= 0)
            {
                sb.Append((char)b);
                if (sb.Length >= 4 && sb[sb.Length - 1] == '\n' && sb[sb.Length - 2] == '\r' && sb[sb.Length - 3] == '\n' && sb[sb.Length - 4] == '\r') return sb.ToString(0, sb.Length - 4);
                if (sb.Length > 65536) return null;
            }
            return null;
        }

        static async Task Reply(Stream s, string status, string type, string text)
        {
            byte[] body = Encoding.UTF8.GetBytes(text);
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: " + type + "; charset=utf-8\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
            await s.WriteAsync(head, 0, head.Length).ConfigureAwait(false);
            await s.WriteAsync(body, 0, body.Length).ConfigureAwait(false);
        }
    }
}
