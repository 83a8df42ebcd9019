// Stand-in for tests and the example, not a partner's server: the web servers of the shop's partners and
// affiliates (the CPS postbacks of Shopping/WebSourceCookie.cs: unionadmin order observer, linktech, weiyi,
// pv.com.cn, eqifa, the fixed address of payease_Send, clickvalue; the shop's PV_WebClient page; and any
// other outbound HTTP of the library). The tests' and the example's App.config make it the HTTP proxy
// (system.net/defaultProxy), so such requests come here instead of going out.
// Each proxied request is kept (method, URL, body) and answered as the partner answers: payease "true",
// pv.com.cn and eqifa "success" when the postback names the affiliate's member and the order, else
// "false" / "fail" / "error"; the others "OK"; a URL that a test has given an answer for gets that answer.
// An HTTPS request arrives as CONNECT host:443. Once a test has handed over a certificate, the tunnel is
// answered 200 and TLS is ended here with that certificate (the test trusts it): the request inside is kept
// as https://host/path and answered as above. Without a certificate the CONNECT is kept and refused (502).
// Test controls (plain HTTP, not proxied):
//   POST /certificate   body: PEM of the certificate and its private key; used for every later tunnel.
//   POST /answer?url=HOST/PATH[&charset=NAME][&type=MIME]   body (UTF-8): what a request for that host and
//        path (any scheme and query) gets from now on, sent in charset NAME (default utf-8) as MIME (text/plain).
// Read back: GET http://127.0.0.1:PORT/requests[?find=TEXT] gives one line per kept request (oldest first,
// only those containing TEXT): METHOD, tab, URL, tab, body (\r and \n written as \\r and \\n).
// Usage: dotnet stubs/Outbound/bin/Release/net10.0/OutboundRecorder.dll PORT   (prints "ready" once it listens)
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using System.Web;

namespace OutboundRecorder
{
    public static class Program
    {
        private static readonly List<string> Kept = new List<string>();
        /// <summary>Answers given by tests: "host/path" (lower case) to charset, MIME type and text.</summary>
        private static readonly Dictionary<string, string[]> Given = new Dictionary<string, string[]>();
        private static X509Certificate2 certificate;

        public static void Main(string[] args)
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            int port = args.Length > 0 ? int.Parse(args[0]) : 18081;
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("ready");
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                Task.Run(() => Serve(client));
            }
        }

        private static void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    stream.ReadTimeout = 10000;
                    Handle(stream, null);
                }
                catch (IOException)
                {
                }
            }
        }

        /// <summary>One request on stream; tunnelHost is the host of the CONNECT when stream is the TLS inside it.</summary>
        private static void Handle(Stream stream, string tunnelHost)
        {
            string[] head = ReadHead(stream).Split(new[] { "\r\n" }, StringSplitOptions.None);
            string[] line = head[0].Split(' ');
            if (line.Length < 3)
                return;
            string method = line[0].ToUpperInvariant(), target = line[1];
            Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 1; i < head.Length; i++)
            {
                int colon = head[i].IndexOf(':');
                if (colon > 0)
                    headers[head[i].Substring(0, colon).Trim()] = head[i].Substring(colon + 1).Trim();
            }
            if (method == "CONNECT" && tunnelHost == null)
            {
                X509Certificate2 cert = certificate;
                if (cert == null)
                {
                    Keep(method, target, "");
                    Answer(stream, "502 Bad Gateway", "no tunnel to " + target);
                    return;
                }
                Write(stream, "HTTP/1.1 200 Connection Established\r\n\r\n");
                using (SslStream tls = new SslStream(stream, true))
                {
                    try
                    {
                        tls.AuthenticateAsServer(cert, false, false);
                    }
                    catch (System.Security.Authentication.AuthenticationException)
                    {
                        return;
                    }
                    string host = target.EndsWith(":443", StringComparison.Ordinal) ? target.Substring(0, target.Length - 4) : target;
                    Handle(tls, host);
                }
                return;
            }
            string value;
            if (headers.TryGetValue("Expect", out value) && value.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
                Write(stream, "HTTP/1.1 100 Continue\r\n\r\n");
            byte[] raw = ReadBody(stream, headers);
            string body = Encoding.UTF8.GetString(raw);
            if (tunnelHost != null && target.StartsWith("/", StringComparison.Ordinal))
                target = "https://" + tunnelHost + target;
            if (target.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || target.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                Keep(method, target, body);
                Uri url = new Uri(target);
                string[] given;
                lock (Given)
                    Given.TryGetValue((url.Host + url.AbsolutePath).ToLowerInvariant(), out given);
                if (given != null)
                    Answer(stream, "200 OK", given[2], given[0], given[1]);
                else
                    Answer(stream, "200 OK", PartnerAnswer(url));
            }
            else if (method == "GET" && target.Split('?')[0] == "/requests")
                Answer(stream, "200 OK", List(HttpUtility.ParseQueryString(new Uri("http://x" + target).Query)["find"]));
            else if (method == "POST" && target == "/certificate")
            {
                string pem = Encoding.ASCII.GetString(raw);
                try
                {
                    using (X509Certificate2 fromPem = X509Certificate2.CreateFromPem(pem, pem))
                        certificate = X509CertificateLoader.LoadPkcs12(fromPem.Export(X509ContentType.Pkcs12), null);
                    Answer(stream, "200 OK", "certificate " + certificate.Subject);
                }
                catch (System.Security.Cryptography.CryptographicException e)
                {
                    Answer(stream, "400 Bad Request", "not a PEM certificate and key: " + e.Message);
                }
            }
            else if (method == "POST" && target.Split('?')[0] == "/answer")
            {
                NameValueCollection q = HttpUtility.ParseQueryString(new Uri("http://x" + target).Query);
                string key = (q["url"] ?? "").ToLowerInvariant();
                lock (Given)
                    Given[key] = new[] { q["charset"] ?? "utf-8", q["type"] ?? "text/plain", body };
                Answer(stream, "200 OK", "answer for " + key);
            }
            else
                Answer(stream, "404 Not Found", "not found");
        }

        /// <summary>What the partner's page answers to this postback.</summary>
        private static string PartnerAnswer(Uri url)
        {
            NameValueCollection q = HttpUtility.ParseQueryString(url.Query);
            switch (url.Host.ToLowerInvariant())
            {
                case "172.20.107.237": return Named(q, "JOINPARA", "ORDERID") ? "true" : "false";
                case "www.pv.com.cn": return Named(q, "member", "oid") ? "success" : "fail";
                case "eacs.eqifa.com": return Named(q, "SourceSunInfo", "order_no") ? "success" : "error";
                default: return "OK";
            }
        }

        private static bool Named(NameValueCollection q, params string[] names)
        {
            foreach (string name in names)
                if (string.IsNullOrWhiteSpace(q[name]))
                    return false;
            return true;
        }

        private static void Keep(string method, string url, string body)
        {
            lock (Kept)
                Kept.Add(method + "\t" + url + "\t" + body.Replace("\r", "\\r").Replace("\n", "\\n"));
        }

        private static string List(string find)
        {
            StringBuilder sb = new StringBuilder();
            lock (Kept)
                foreach (string one in Kept)
                    if (string.IsNullOrEmpty(find) || one.Contains(find))
                        sb.Append(one).Append('\n');
            return sb.ToString();
        }

        private static string ReadHead(Stream stream)
        {
            MemoryStream head = new MemoryStream();
            int b, matched = 0;
            while (matched < 4 && (b = stream.ReadByte()) >= 0)
            {
                head.WriteByte((byte)b);
                matched = (b == '\r' && matched % 2 == 0) || (b == '\n' && matched % 2 == 1) ? matched + 1 : (b == '\r' ? 1 : 0);
            }
            return Encoding.ASCII.GetString(head.ToArray()).TrimEnd('\r', '\n');
        }

        private static byte[] ReadBody(Stream stream, Dictionary<string, string> headers)
        {
            string value;
            MemoryStream body = new MemoryStream();
            if (headers.TryGetValue("Transfer-Encoding", out value) && value.IndexOf("chunked", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                int size;
                while ((size = Convert.ToInt32(ReadLine(stream).Split(';')[0].Trim(), 16)) > 0)
                {
                    Copy(stream, body, size);
                    ReadLine(stream);
                }
                ReadLine(stream);
            }
            else if (headers.TryGetValue("Content-Length", out value))
                Copy(stream, body, int.Parse(value));
            return body.ToArray();
        }

        private static string ReadLine(Stream stream)
        {
            StringBuilder sb = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) >= 0 && b != '\n')
                if (b != '\r')
                    sb.Append((char)b);
            return sb.ToString();
        }

        private static void Copy(Stream from, Stream to, int count)
        {
            byte[] buffer = new byte[8192];
            int n;
            while (count > 0 && (n = from.Read(buffer, 0, Math.Min(count, buffer.Length))) > 0)
            {
                to.Write(buffer, 0, n);
                count -= n;
            }
        }

        private static void Answer(Stream stream, string status, string text, string charset = "utf-8", string type = "text/plain")
        {
            byte[] body = Encoding.GetEncoding(charset).GetBytes(text);
            Write(stream, "HTTP/1.1 " + status + "\r\nContent-Type: " + type + "; charset=" + charset + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(body, 0, body.Length);
            stream.Flush();
        }

        private static void Write(Stream stream, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
