// Stand-in for the web server that hosted the MusicVault service: an HttpListener on
// http://localhost:PORT/ that hands each request to ASP.NET, run in its own application domain
// over a site folder made for it (MusicVault.asmx and bin/MusicVault.dll).
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace MusicVault
{
    public static class MusicVaultHost
    {
        public const int DefaultPort = 8089;

        /// <summary>Serves http://localhost:port/MusicVault.asmx until the result is disposed.</summary>
        public static MusicVaultServer Start(int port)
        {
            // ASP.NET loads the service from the site's bin folder only.
            string site = Path.Combine(Path.GetTempPath(), "MusicVault-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(site, "bin"));
            File.Copy(typeof(MusicVaultHost).Assembly.Location, Path.Combine(site, "bin", "MusicVault.dll"));
            File.WriteAllText(Path.Combine(site, "MusicVault.asmx"), "<%@ WebService Class=\"MusicVault.MusicVaultService\" %>");
            Listener listener = (Listener)ApplicationHost.CreateApplicationHost(typeof(Listener), "/", site);
            listener.Start(port, Catalogue.Folder);
            return new MusicVaultServer(listener, site, "http://localhost:" + port + "/MusicVault.asmx");
        }
    }

    public class MusicVaultServer : IDisposable
    {
        private Listener _listener;
        private readonly string _site;

        internal MusicVaultServer(Listener listener, string site, string url)
        {
            _listener = listener;
            _site = site;
            Url = url;
        }

        public string Url { get; private set; }

        public void Stop()
        {
            if (_listener == null) return;
            _listener.Stop();
            _listener = null;
            try { Directory.Delete(_site, true); }
            catch (IOException) { }
        }

        public void Dispose()
        {
            Stop();
        }
    }

    /// <summary>Lives in the ASP.NET application domain and feeds it the listener's requests.</summary>
    public class Listener : MarshalByRefObject
    {
        private HttpListener _http;

        /// <summary>Listens on the port, answering from the catalogue in the given folder.</summary>
        public void Start(int port, string catalogueFolder)
        {
            Catalogue.Folder = catalogueFolder;
            _http = new HttpListener();
            _http.Prefixes.Add("http://localhost:" + port + "/");
            _http.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext context = _http.GetContext();
                        ThreadPool.QueueUserWorkItem(_ => HttpRuntime.ProcessRequest(new WorkerRequest(context)));
                    }
                }
                catch (HttpListenerException) { }
                catch (ObjectDisposedException) { }
                catch (InvalidOperationException) { }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Stops listening. The application domain is left to end with the process: unloading it
        /// would abort the caller's thread, which came in from outside.
        /// </summary>
        public void Stop()
        {
            _http.Close();
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }

    /// <summary>One listener request as ASP.NET sees it: verb, headers and body in, status, headers and body out.</summary>
    internal class WorkerRequest : SimpleWorkerRequest
    {
        private readonly HttpListenerContext _context;

        public WorkerRequest(HttpListenerContext context)
            : base(context.Request.Url.AbsolutePath.TrimStart('/'), context.Request.Url.Query.TrimStart('?'), TextWriter.Null)
        {
            _context = context;
        }

        public override string GetHttpVerbName() { return _context.Request.HttpMethod; }
        public override string GetRemoteAddress() { return _context.Request.RemoteEndPoint.Address.ToString(); }
        public override int GetLocalPort() { return _context.Request.LocalEndPoint.Port; }
        public override string GetKnownRequestHeader(int index) { return _context.Request.Headers[GetKnownRequestHeaderName(index)]; }
        public override string GetUnknownRequestHeader(string name) { return _context.Request.Headers[name]; }

        public override string[][] GetUnknownRequestHeaders()
        {
            string[][] headers = new string[_context.Request.Headers.Count][];
            for (int i = 0; i < headers.Length; i++)
                headers[i] = new[] { _context.Request.Headers.GetKey(i), _context.Request.Headers.Get(i) };
            return headers;
        }

        public override byte[] GetPreloadedEntityBody() { return null; }
        public override bool IsEntireEntityBodyIsPreloaded() { return false; }
        public override int ReadEntityBody(byte[] buffer, int size) { return _context.Request.InputStream.Read(buffer, 0, size); }

        public override void SendStatus(int statusCode, string statusDescription)
        {
            _context.Response.StatusCode = statusCode;
            _context.Response.StatusDescription = statusDescription;
        }

        public override void SendKnownResponseHeader(int index, string value)
        {
            if (index == HeaderContentType) _context.Response.ContentType = value;
            else if (index == HeaderContentLength) _context.Response.ContentLength64 = Int64.Parse(value);
            else if (index != HeaderTransferEncoding && index != HeaderConnection) _context.Response.AppendHeader(GetKnownResponseHeaderName(index), value);
        }

        public override void SendUnknownResponseHeader(string name, string value) { _context.Response.AppendHeader(name, value); }
        public override void SendResponseFromMemory(byte[] data, int length) { _context.Response.OutputStream.Write(data, 0, length); }
        public override void FlushResponse(bool finalFlush) { _context.Response.OutputStream.Flush(); }
        public override void EndOfRequest() { _context.Response.Close(); }
    }
}
