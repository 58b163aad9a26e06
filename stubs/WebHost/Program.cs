// Stand-in for IIS (not the real web server): serves the ASP.NET files of site folders (.asmx SOAP POSTs and
// ?wsdl) on 127.0.0.1 through System.Web's ApplicationHost and an HttpListener, because Debian's xsp4 does not
// start with this Mono.  Usage: mono WebHost.exe PORT SITEFOLDER [PORT SITEFOLDER ...]
// ApplicationHost loads this assembly from the site's bin/, so it copies itself there first.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace Lordario.Stubs.WebHost
{
    public class Program
    {
        static void Main(string[] args)
        {
            for (int i = 0; i + 1 < args.Length; i += 2)
                new Site(int.Parse(args[i]), Path.GetFullPath(args[i + 1])).Start();
            Console.WriteLine("WebHost ready");
            Thread.Sleep(Timeout.Infinite);
        }
    }

    class Site
    {
        readonly int _port;
        readonly string _dir;
        Host _host;

        public Site(int port, string dir)
        {
            _port = port;
            _dir = dir;
        }

        public void Start()
        {
            string self = typeof(Host).Assembly.Location;
            Directory.CreateDirectory(Path.Combine(_dir, "bin"));
            File.Copy(self, Path.Combine(_dir, "bin", Path.GetFileName(self)), true);
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + _port + "/");
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext ctx = listener.GetContext();
                    ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
                }
            }).Start();
        }

        Host GetHost(bool renew)
        {
            lock (this)
            {
                if (_host == null || renew)
                    _host = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", _dir);
                return _host;
            }
        }

        void Handle(HttpListenerContext ctx)
        {
            HttpListenerRequest req = ctx.Request;
            HttpListenerResponse res = ctx.Response;
            try
            {
                List<string> headers = new List<string>();
                foreach (string name in req.Headers.AllKeys)
                {
                    headers.Add(name);
                    headers.Add(req.Headers[name]);
                }
                MemoryStream body = new MemoryStream();
                req.InputStream.CopyTo(body);
                string page = req.Url.AbsolutePath.TrimStart('/');
                string query = req.Url.Query.TrimStart('?');
                int status;
                string[] outHeaders;
                byte[] data;
                try
                {
                    data = GetHost(false).Process(req.HttpMethod, page, query, headers.ToArray(), body.ToArray(), out status, out outHeaders);
                }
                catch (AppDomainUnloadedException)
                {
                    data = GetHost(true).Process(req.HttpMethod, page, query, headers.ToArray(), body.ToArray(), out status, out outHeaders);
                }
                res.StatusCode = status;
                // Response headers the listener reserves for itself, such as Content-Length or
                // Transfer-Encoding, are dropped and the listener writes its own, where IIS passes
                // the application's values on.
                for (int i = 0; i + 1 < outHeaders.Length; i += 2)
                {
                    if (outHeaders[i] == "Content-Type")
                        res.ContentType = outHeaders[i + 1];
                    else if (!WebHeaderCollection.IsRestricted(outHeaders[i], true))
                        res.Headers.Add(outHeaders[i], outHeaders[i + 1]);
                }
                // Every response closes its connection, unlike IIS, which keeps connections alive
                // between requests.
                res.KeepAlive = false;
                res.ContentLength64 = data.Length;
                res.OutputStream.Write(data, 0, data.Length);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                res.StatusCode = 500;
            }
            res.Close();
        }
    }

    /// <summary>Lives in the site's application domain and runs one request there.</summary>
    public class Host : MarshalByRefObject
    {
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public byte[] Process(string verb, string page, string query, string[] headers, byte[] body, out int status, out string[] outHeaders)
        {
            Worker wr = new Worker(verb, page, query, headers, body);
            HttpRuntime.ProcessRequest(wr);
            wr.Done.WaitOne();
            status = wr.Status;
            outHeaders = wr.OutHeaders.ToArray();
            return wr.Output.ToArray();
        }
    }

    class Worker : SimpleWorkerRequest
    {
        readonly string _verb;
        readonly string _page;
        readonly string[] _headers;
        readonly byte[] _body;
        public readonly ManualResetEvent Done = new ManualResetEvent(false);
        public readonly MemoryStream Output = new MemoryStream();
        public readonly List<string> OutHeaders = new List<string>();
        public int Status = 200;

        public Worker(string verb, string page, string query, string[] headers, byte[] body)
            : base(page, query, TextWriter.Null)
        {
            _verb = verb;
            _page = page;
            _headers = headers;
            _body = body;
        }

        public override string GetHttpVerbName() { return _verb; }
        // SimpleWorkerRequest takes what follows a page's first '/' as path info; files in subfolders need the whole path.
        public override string GetUriPath() { return "/" + _page; }
        public override string GetFilePath() { return "/" + _page; }
        public override string GetPathInfo() { return ""; }
        public override string GetFilePathTranslated() { return Path.Combine(GetAppPathTranslated(), _page); }
        public override string GetLocalAddress() { return "127.0.0.1"; }
        public override string GetRemoteAddress() { return "127.0.0.1"; }

        public override string GetUnknownRequestHeader(string name)
        {
            for (int i = 0; i + 1 < _headers.Length; i += 2)
                if (string.Equals(_headers[i], name, StringComparison.OrdinalIgnoreCase))
                    return _headers[i + 1];
            return null;
        }

        public override string GetKnownRequestHeader(int index)
        {
            return GetUnknownRequestHeader(GetKnownRequestHeaderName(index));
        }

        public override string[][] GetUnknownRequestHeaders()
        {
            List<string[]> list = new List<string[]>();
            for (int i = 0; i + 1 < _headers.Length; i += 2)
                if (GetKnownRequestHeaderIndex(_headers[i]) < 0)
                    list.Add(new string[] { _headers[i], _headers[i + 1] });
            return list.ToArray();
        }

        public override byte[] GetPreloadedEntityBody() { return _body; }
        public override bool IsEntireEntityBodyIsPreloaded() { return true; }
        public override int ReadEntityBody(byte[] buffer, int size) { return 0; }
        public override void SendStatus(int statusCode, string statusDescription) { Status = statusCode; }

        public override void SendKnownResponseHeader(int index, string value)
        {
            SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);
        }

        public override void SendUnknownResponseHeader(string name, string value)
        {
            OutHeaders.Add(name);
            OutHeaders.Add(value);
        }

        public override void SendResponseFromMemory(byte[] data, int length) { Output.Write(data, 0, length); }

        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            using (FileStream fs = File.OpenRead(filename))
            {
                fs.Seek(offset, SeekOrigin.Begin);
                byte[] buf = new byte[length];
                Output.Write(buf, 0, fs.Read(buf, 0, buf.Length));
            }
        }

        /// <summary>
        /// Nothing is sent on a flush: the whole response is collected and written out only after
        /// the request ends, whereas IIS sends flushed output to the client at once.
        /// </summary>
        public override void FlushResponse(bool finalFlush) { }
        public override void EndOfRequest() { Done.Set(); }
    }
}
