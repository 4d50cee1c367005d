/*
 * Runs an HttpListener on a free loopback port so a test can capture one request and script its
 * reply.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Valrevio.Tests
{
    // A one-request HTTP server on 127.0.0.1 standing in for the vendor's server.
    sealed class LoopbackHttpServer : IDisposable
    {
        readonly HttpListener m_Listener = new HttpListener();

        public string BaseUrl { get; }

        public LoopbackHttpServer()
        {
            // Binding port 0 lets the OS pick a free port; the probe is stopped at once so
            // HttpListener can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // HttpListener prefixes must end in a slash, and only paths under /PChelper/ are
            // accepted.
            BaseUrl = "http://127.0.0.1:" + port + "/PChelper/";
            m_Listener.Prefixes.Add(BaseUrl);
            m_Listener.Start();
        }

        // Answers the next request with the status and body given; returns its path and body.
        public async Task<Tuple<string, string>> AnswerOne(int status, string body)
        {
            HttpListenerContext context = await m_Listener.GetContextAsync();
            // The body is read fully before replying; Close sends the status and body, and the
            // path and body are returned for the caller to check.
            string request = new StreamReader(context.Request.InputStream).ReadToEnd();
            byte[] reply = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.OutputStream.Write(reply, 0, reply.Length);
            context.Response.Close();
            return Tuple.Create(context.Request.Url.AbsolutePath, request);
        }

        public void Dispose()
        {
            m_Listener.Close();
        }
    }
}
