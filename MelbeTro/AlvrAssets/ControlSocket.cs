/*
 * Keeps one TCP connection to the driver's control port on the loopback address and exchanges
 * line-based commands over it. Update connects only while disconnected, so calling it again after
 * a failure makes a fresh client. SendCommand writes one line and collects reply lines until
 * "END". A socket, stream or disposal failure in either method goes through Disconnect, which
 * resets Status, closes the client and clears the reader, so the next Update starts over.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using MelbeTro.Properties;

namespace ALVR
{
    /// <summary>
    /// TCP client to the streaming driver's control port on 127.0.0.1. A command is one line; the
    /// driver answers with lines closed by a line "END".
    /// </summary>
    public class ControlSocket
    {
        public enum ServerStatus
        {
            CONNECTED,
            DISCONNECTED,
        }

        TcpClient m_Client;
        StreamReader m_Reader;

        public ServerStatus Status { get; private set; } = ServerStatus.DISCONNECTED;

        public bool Connected
        {
            get { return Status == ServerStatus.CONNECTED; }
        }

        //未连接时尝试连接驱动
        public void Update()
        {
            if (Connected)
                return;
            try
            {
                m_Client = new TcpClient();
                m_Client.Connect("127.0.0.1", Settings.Default.controlListenPort);
                // The reader lives as long as the connection, so any lines it has buffered past an
                // "END" are what the next SendCommand reads first.
                m_Reader = new StreamReader(m_Client.GetStream(), Encoding.UTF8);
                Status = ServerStatus.CONNECTED;
            }
            catch (SocketException)
            {
                // A refused connect leaves Status DISCONNECTED and drops the half-made client.
                Disconnect();
            }
        }

        //发送命令，返回 END 之前的回复；未连接或出错时返回 ""
        public async Task<string> SendCommand(string strCommand)
        {
            // Nothing is sent while disconnected, so callers cannot tell an empty reply from no
            // connection.
            if (!Connected)
                return "";
            try
            {
                byte[] buffer = Encoding.UTF8.GetBytes(strCommand + "\n");
                await m_Client.GetStream().WriteAsync(buffer, 0, buffer.Length);
                StringBuilder reply = new StringBuilder();
                string line;
                // The "END" line itself is never added to the reply.
                while ((line = await m_Reader.ReadLineAsync()) != "END")
                {
                    // ReadLineAsync gives null when the driver closes the stream; throwing sends
                    // this case through the same disconnect path as other I/O errors.
                    if (line == null)
                        throw new IOException("The driver closed the connection.");
                    // Each line keeps a trailing newline, so "OK" then "END" gives "OK\n", and an
                    // immediate "END" gives "".
                    reply.Append(line).Append('\n');
                }
                return reply.ToString();
            }
            catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException || e is InvalidOperationException)
            {
                Disconnect();
                return "";
            }
        }

        void Disconnect()
        {
            Status = ServerStatus.DISCONNECTED;
            m_Client?.Close();
            m_Client = null;
            m_Reader = null;
        }
    }
}
