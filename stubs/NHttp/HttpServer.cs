// Stand-in for the NHttp package (NHttp.HttpServer and its request event), which the package
// registry does not serve. It hands on to System.Net.HttpListener and holds only the members the
// client calls.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace NHttp
{
    /// <summary>
    /// A small HTTP server: after Start it raises RequestReceived for each request on EndPoint, and
    /// the response is finished when the handler returns. Port 0 picks a free port, which EndPoint
    /// then shows.
    /// </summary>
    public class HttpServer
    {
        private HttpListener listener;

        public IPEndPoint EndPoint { get; set; } = new IPEndPoint(IPAddress.Loopback, 0);

        public event EventHandler<HttpRequestEventArgs> RequestReceived;

        public void Start()
        {
            if (EndPoint.Port == 0)
            {
                TcpListener probe = new TcpListener(EndPoint.Address, 0);
                probe.Start();
                EndPoint = new IPEndPoint(EndPoint.Address, ((IPEndPoint)probe.LocalEndpoint).Port);
                probe.Stop();
            }
            listener = new HttpListener();
            // A loopback server is named localhost, which needs no address reservation.
            string host = IPAddress.IsLoopback(EndPoint.Address) ? "localhost" : EndPoint.Address.ToString();
            listener.Prefixes.Add("http://" + host + ":" + EndPoint.Port + "/");
            listener.Start();
            listener.BeginGetContext(Serve, listener);
        }

        private void Serve(IAsyncResult result)
        {
            HttpListener current = (HttpListener)result.AsyncState;
            HttpListenerContext context;
            try
            {
                context = current.EndGetContext(result);
                current.BeginGetContext(Serve, current);
            }
            catch (Exception)
            {
                // The listener was stopped.
                return;
            }
            try
            {
                RequestReceived?.Invoke(this, new HttpRequestEventArgs(context));
            }
            finally
            {
                try { context.Response.Close(); } catch (Exception) { }
            }
        }
    }

    public class HttpRequestEventArgs : EventArgs
    {
        public HttpRequestEventArgs(HttpListenerContext context)
        {
            Request = new HttpRequest(context.Request);
            Response = new HttpResponse(context.Response);
        }

        public HttpRequest Request { get; }

        public HttpResponse Response { get; }
    }

    public class HttpRequest
    {
        internal HttpRequest(HttpListenerRequest request)
        {
            Path = Uri.UnescapeDataString(request.Url.AbsolutePath);
        }

        /// <summary>
        /// The request's path, starting with "/", without the query.
        /// </summary>
        public string Path { get; }
    }

    public class HttpResponse
    {
        internal HttpResponse(HttpListenerResponse response)
        {
            OutputStream = response.OutputStream;
        }

        public Stream OutputStream { get; }
    }
}
