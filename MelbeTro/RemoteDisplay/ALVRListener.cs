/*
 * Listens for UDP JSON messages on port 13789 on a background thread started by StartLisenter.
 * Each datagram is parsed as a VALREVIOMessage. A "hello" message is turned into a DeviceItemInfo
 * and raised through TheConncet. Any other message type only calls ResetTimeout on the main page,
 * and datagrams that cannot be parsed are dropped. SendNoHelloMsg answers a device with a
 * "response_hello" datagram sent to the same port on the device's address.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using MelbeTro.DataMode;
using MelbeTro.Pages;
using Newtonsoft.Json;

namespace MelbeTro.RemoteDisplay
{
    class ALVRListener
    {
        //用于访问主界面的指针
        MainPage TheMainPage;

        public ALVRListener(MainPage _MainPage)
        {
            TheMainPage = _MainPage;
        }

        ~ALVRListener()
        {
        }

        public event OnDeviceConnect TheConncet;

        public delegate void OnDeviceConnect(DeviceItemInfo devinfo);//手机连接上来 回调结构体用到的委托函数

        /// <summary>
        /// 打开服务器
        /// </summary>
        public void StartLisenter()
        {
            // Binding to every local interface on the fixed port lets broadcasts reach this
            // socket; the constructor throws if another socket already holds the port.
            UdpClient client = new UdpClient(new IPEndPoint(IPAddress.Any, 13789));//任何地址监听13789端口
            Thread threadBroadcastListenUdpRecive = new Thread(ReceiveUdpMsg) { IsBackground = true };
            threadBroadcastListenUdpRecive.Start(client);
        }

        public class VALREVIOMessage//有关数据包的结构体
        {
            public string msgtype;
            public string content;
        }

        /// <summary>
        /// 回复消息
        /// </summary>
        public void SendNoHelloMsg(WifiDeviceInfo dev)
        {
            string ip = Regex.Match(dev.StrPhoneIP, @"^\d{1,3}.\d{1,3}.\d{1,3}.\d{1,3}").Value;
            if (string.IsNullOrEmpty(ip))
            {
                Console.WriteLine("没有发出去呀");
                return;
            }
            UdpClient replySender = new UdpClient();//用于创建新的Udp客户端
            IPEndPoint endpoint = new IPEndPoint(IPAddress.Parse(ip), 13789);
            VALREVIOMessage NM = new VALREVIOMessage();

            NM.msgtype = "response_hello";//告诉对方电脑收到他的消息了
            // The content is a JSON string stored as a plain string, so serialization escapes it a
            // second time inside the outer message.
            NM.content = "{\"Return\":\"0\"}";

            try
            {
                string strNM = JsonConvert.SerializeObject(NM);//将结构体转换成字符串
                // Encoding.Default is used here and by the receive loop, so both directions share
                // the same byte encoding.
                byte[] replyBytes = Encoding.Default.GetBytes(strNM);//将字符串转换成要传送的数据
                replySender.Send(replyBytes, replyBytes.Length, endpoint);
                Console.WriteLine("发送结束成功");
            }
            catch (Exception a)
            {
                Console.WriteLine("发送结束失败");
            }
            replySender.Close();
        }

        private void ReceiveUdpMsg(object obj)
        {
            UdpClient client = obj as UdpClient;
            // Receive overwrites this endpoint with the sender's address on every datagram.
            IPEndPoint remotePoint = new IPEndPoint(IPAddress.Any, 0);

            while (true)
            {
                byte[] ServerBuffer = client.Receive(ref remotePoint);//接受UDP数据包 将里面的数据存到ServerBuffer
                string strValrevioMsg = Encoding.Default.GetString(ServerBuffer);
                DeviceItemInfo devinfo = null;
                try
                {
                    VALREVIOMessage NM = JsonConvert.DeserializeObject<VALREVIOMessage>(strValrevioMsg);
                    //判断是否是数据包类型
                    if (NM.msgtype == "hello")
                    {
                        Console.WriteLine("Hello:" + DateTime.Now.Second + "  @IP:" + remotePoint.Address.ToString());
                        devinfo = new DeviceItemInfo(new WifiDeviceInfo(NM.content));
                    }
                    else
                    {
                        // Every non-hello message type resets the main page's timeout before it is
                        // discarded.
                        TheMainPage.ResetTimeout();
                        Console.WriteLine("未知 ValrevioMsg");
                        // discard
                        continue;
                    }
                }
                catch (Exception e)
                {
                    // discard
                    continue;
                }
                // The event is raised outside the try block, so an exception from a handler is not
                // caught here; attach a handler before calling StartLisenter.
                TheConncet(devinfo);
            }
        }

        /// <summary>
        /// With sequential layout, Pack = 1 and the default ANSI character set, the struct is 4 + 4
        /// + 128 + 4 = 140 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]

        public struct HelloMessage//有关数据包的结构体
        {
            public int TheType;
            public int Version;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string DeviceName;
            public int RefreshRate;
        }
    }
}
