// Stand-in for tests and the example, not a service of the shop: a short host that serves the .asmx
// stand-ins of this folder (the shop's own web services and the partner's points-exchange service) on
// http://127.0.0.1:PORT/ with Mono's System.Web (xsp4 does not start on this Mono).
// Build: dotnet build stubs/WebServices/WebServices.csproj   Run: mono stubs/WebServices/bin/WebServices.exe PORT
// Prints "ready" on stdout once it listens and the .asmx files are compiled.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace Stubs.WebServices
{
    [Serializable]
    public class Req
    {
        public string Verb, Path, Query, Version;
        public string[][] Headers;
        public byte[] Body;
        public int Port;
    }

    [Serializable]
    public class Resp
    {
        public int Status = 200;
        public string Desc = "OK";
        public List<string[]> Headers = new List<string[]>();
        public byte[] Body;
    }

    // Lives in the ASP.NET application domain; runs one request there.
    public class AspHost : MarshalByRefObject
    {
        public override object InitializeLifetimeService() { return null; }

        public Resp Process(Req req)
        {
            Worker wr = new Worker(req);
            HttpRuntime.ProcessRequest(wr);
            if (!wr.Done.WaitOne(120000)) { wr.Result.Status = 504; wr.Result.Desc = "Timeout"; }
            wr.Result.Body = wr.Output.ToArray();
            return wr.Result;
        }
    }

    public class Worker : SimpleWorkerRequest
    {
        readonly Req req;
        readonly string filePath, pathInfo;
        public readonly Resp Result = new Resp();
        public readonly MemoryStream Output = new MemoryStream();
        public readonly ManualResetEvent Done = new ManualResetEvent(false);

        public Worker(Req r) : base(r.Path.TrimStart('/'), r.Query, TextWriter.Null)
        {
            req = r;
            // "/Msg.asmx/ListMsg" -> file "/Msg.asmx", path info "/ListMsg"
            int cut = r.Path.Length, dot = r.Path.IndexOf('.');
            if (dot >= 0) { int slash = r.Path.IndexOf('/', dot); if (slash >= 0) cut = slash; }
            filePath = r.Path.Substring(0, cut);
            pathInfo = r.Path.Substring(cut);
        }

        string Header(string name)
        {
            foreach (string[] h in req.Headers)
                if (string.Equals(h[0], name, StringComparison.OrdinalIgnoreCase)) return h[1];
            return null;
        }

        public override string GetUriPath() { return req.Path; }
        public override string GetFilePath() { return filePath; }
        public override string GetPathInfo() { return pathInfo; }
        public override string GetFilePathTranslated() { return Path.Combine(HttpRuntime.AppDomainAppPath, filePath.TrimStart('/')); }
        public override string GetQueryString() { return req.Query; }
        public override string GetRawUrl() { return string.IsNullOrEmpty(req.Query) ? req.Path : req.Path + "?" + req.Query; }
        public override string GetHttpVerbName() { return req.Verb; }
        public override string GetHttpVersion() { return req.Version; }
        public override string GetRemoteAddress() { return "127.0.0.1"; }
        public override string GetLocalAddress() { return "127.0.0.1"; }
        public override int GetLocalPort() { return req.Port; }
        public override string GetServerName() { return "127.0.0.1"; }
        public override string GetKnownRequestHeader(int index) { return Header(GetKnownRequestHeaderName(index)); }
        public override string GetUnknownRequestHeader(string name) { return Header(name); }

        public override string[][] GetUnknownRequestHeaders()
        {
            List<string[]> list = new List<string[]>();
            foreach (string[] h in req.Headers)
                if (GetKnownRequestHeaderIndex(h[0]) < 0) list.Add(h);
            return list.ToArray();
        }

        public override byte[] GetPreloadedEntityBody() { return req.Body; }
        public override int GetPreloadedEntityBodyLength() { return req.Body.Length; }
        public override int GetTotalEntityBodyLength() { return req.Body.Length; }
        public override bool IsEntireEntityBodyIsPreloaded() { return true; }
        public override int ReadEntityBody(byte[] buffer, int size) { return 0; }

        public override void SendStatus(int statusCode, string statusDescription) { Result.Status = statusCode; Result.Desc = statusDescription; }
        public override void SendKnownResponseHeader(int index, string value) { Result.Headers.Add(new[] { GetKnownResponseHeaderName(index), value }); }
        public override void SendUnknownResponseHeader(string name, string value) { Result.Headers.Add(new[] { name, value }); }
        public override void SendResponseFromMemory(byte[] data, int length) { Output.Write(data, 0, length); }
        /// <summary>
        /// The length argument is ignored, so everything from offset to the end of the file is
        /// copied, whereas an HttpWorkerRequest is meant to send only length bytes.
        /// </summary>
        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            using (FileStream f = File.OpenRead(filename)) { f.Seek(offset, SeekOrigin.Begin); f.CopyTo(Output); }
        }
        /// <summary>
        /// Nothing is sent at a flush, so the whole response is collected in Output and reaches the
        /// client only after EndOfRequest, unlike a server that streams output as it is flushed.
        /// </summary>
        public override void FlushResponse(bool finalFlush) { }
        public override void EndOfRequest() { Done.Set(); }
    }

    static class Program
    {
        static readonly object hostLock = new object();
        static AspHost host;
        static string site;

        static AspHost Host(bool renew)
        {
            lock (hostLock)
            {
                if (host == null || renew)
                    host = (AspHost)ApplicationHost.CreateApplicationHost(typeof(AspHost), "/", site);
                return host;
            }
        }

        static Resp Run(Req req)
        {
            try { return Host(false).Process(req); }
            catch (AppDomainUnloadedException) { return Host(true).Process(req); }
            catch (System.Runtime.Remoting.RemotingException) { return Host(true).Process(req); }
        }

        static void Serve(HttpListenerContext ctx)
        {
            try
            {
                HttpListenerRequest rq = ctx.Request;
                List<string[]> headers = new List<string[]>();
                foreach (string name in rq.Headers.AllKeys) headers.Add(new[] { name, rq.Headers[name] });
                MemoryStream body = new MemoryStream();
                rq.InputStream.CopyTo(body);
                string query = rq.Url.Query.TrimStart('?');
                Resp rs = Run(new Req {
                    Verb = rq.HttpMethod, Path = rq.Url.AbsolutePath, Query = query,
                    Version = "HTTP/" + rq.ProtocolVersion, Headers = headers.ToArray(), Body = body.ToArray(), Port = rq.Url.Port });
                HttpListenerResponse o = ctx.Response;
                o.StatusCode = rs.Status;
                o.StatusDescription = rs.Desc ?? "";
                foreach (string[] h in rs.Headers)
                {
                    if (string.Equals(h[0], "Content-Length", StringComparison.OrdinalIgnoreCase)) continue;
                    if (string.Equals(h[0], "Content-Type", StringComparison.OrdinalIgnoreCase)) o.ContentType = h[1];
                    else o.Headers[h[0]] = h[1];
                }
                o.ContentLength64 = rs.Body.Length;
                o.OutputStream.Write(rs.Body, 0, rs.Body.Length);
                o.Close();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                try { ctx.Response.StatusCode = 500; ctx.Response.Close(); } catch { }
            }
        }

        static int Main(string[] args)
        {
            if (args.Length < 1) { Console.Error.WriteLine("usage: WebServices.exe PORT [SITE_DIR]"); return 2; }
            int port = int.Parse(args[0]);
            site = Path.GetFullPath(args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ".."));
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            // Compile the .asmx files now, so that a broken stand-in shows here and not in a test.
            foreach (string asmx in Directory.GetFiles(site, "*.asmx"))
            {
                Resp rs = Run(new Req { Verb = "GET", Path = "/" + Path.GetFileName(asmx), Query = "wsdl", Version = "HTTP/1.1", Headers = new string[0][], Body = new byte[0], Port = port });
                if (rs.Status != 200) { Console.Error.WriteLine(Path.GetFileName(asmx) + ": " + rs.Status + "\n" + System.Text.Encoding.UTF8.GetString(rs.Body)); return 1; }
            }
            Console.WriteLine("ready");
            Console.Out.Flush();
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                new Thread(() => Serve(ctx)) { IsBackground = true }.Start();
            }
        }
    }
}
