/*
 * Tests ControlSocket against a TcpListener on loopback that plays the driver. Each test sets
 * Settings.Default.controlListenPort and calls Reload in finally, so the port does not leak into
 * other tests. The first test accepts the client's connection, reads each command line, answers
 * with lines ending in "END" and checks the returned text. The second points at a port with no
 * listener and checks that Update stays disconnected and SendCommand returns "".
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using ALVR;
using MelbeTro.Properties;
using Xunit;

namespace Valrevio.Tests
{
    public class ControlSocketTests
    {
        /// <summary>
        /// Binding port 0 lets the OS choose a free port; stopping the listener leaves nothing
        /// listening there.
        /// </summary>
        static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        [Fact]
        public async Task ReplyComesBackUpToTheEndLine()
        {
            var driver = new TcpListener(IPAddress.Loopback, 0);
            driver.Start();
            Settings.Default.controlListenPort = ((IPEndPoint)driver.LocalEndpoint).Port;
            try
            {
                var socket = new ControlSocket();
                // The OS completes the connection from the listener's backlog, so Update succeeds
                // before AcceptTcpClientAsync runs.
                socket.Update();
                Assert.True(socket.Connected);
                Assert.Equal(ControlSocket.ServerStatus.CONNECTED, socket.Status);

                using (TcpClient peer = await driver.AcceptTcpClientAsync())
                {
                    var reader = new StreamReader(peer.GetStream());
                    var writer = new StreamWriter(peer.GetStream()) { AutoFlush = true };
                    // The task is not awaited yet, because the reply only comes once the test has
                    // read the command and written an answer.
                    Task<string> reply = socket.SendCommand("Connect 127.0.0.1");
                    Assert.Equal("Connect 127.0.0.1", await reader.ReadLineAsync());
                    // The "END" line is dropped, so the reply is "OK\n".
                    await writer.WriteAsync("OK\nEND\n");
                    Assert.Equal("OK\n", await reply);

                    reply = socket.SendCommand("GetConfig");
                    Assert.Equal("GetConfig", await reader.ReadLineAsync());
                    // Several lines before "END" come back in order, each ending in a newline.
                    await writer.WriteAsync("Connected 0\nName a b\nEND\n");
                    Assert.Equal("Connected 0\nName a b\n", await reply);
                }
            }
            finally
            {
                driver.Stop();
                // Reload drops the in-memory port and returns to the saved settings.
                Settings.Default.Reload();
            }
        }

        [Fact]
        public async Task NoDriverMeansNotConnectedAndEmptyReplies()
        {
            Settings.Default.controlListenPort = FreePort();
            try
            {
                var socket = new ControlSocket();
                socket.Update();
                Assert.False(socket.Connected);
                // SendCommand returns "" at once, with no I/O, because Update left the socket
                // disconnected.
                Assert.Equal("", await socket.SendCommand("GetConfig"));
            }
            finally
            {
                Settings.Default.Reload();
            }
        }
    }
}
