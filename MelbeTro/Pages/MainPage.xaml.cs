/*
 * Drives the main WPF page that finds VR headsets, lists them and runs one connection at a time
 * through SteamVR. Two discovery sources (an ALVR listener and a USB manager) report devices
 * through OnDevUpdate, which marshals them onto the UI thread so UpdateDevice can merge them into
 * m_ALLDevList; a 1.1 s dispatcher timer drops devices whose timestamps expire. ConnectDevice
 * starts a Wi-Fi or USB flow: Wi-Fi polls the ALVR control socket every 2 s through
 * AlvrTimer_Tick, while USB polls every second for the vrserver process. SetServerStatus is the
 * single place where m_ServerStatus changes, and it updates the status label and starts or stops
 * the USB manager.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Management;

using System.Net.Http;
using System.Net.NetworkInformation;
using System.Threading.Tasks;

using System.Windows;
using System.Windows.Controls;

using ALVR;
using System.Threading;
using MelbeTro.DataMode;
using ValrevioDefines;
using MelbeTro.CoreFiles;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using MelbeTro.RemoteDisplay;
using System.Windows.Threading;
using System;

namespace MelbeTro.Pages
{
    /// <summary>
    /// MainPage.xaml 的交互逻辑
    /// </summary>
    public partial class MainPage : Page
    {
        /// <summary>
        /// Control channel to the ALVR server; every GetConfig, GetRequests, Connect and Disconnect
        /// command goes through it.
        /// </summary>
        private ControlSocket m_socket = new ControlSocket();
        private ServerConfig m_config = new ServerConfig();
        /// <summary>
        /// Wi-Fi poll timer (2 s). Only ConnectDevice starts it, and it stops itself once no Wi-Fi
        /// device is current.
        /// </summary>
        System.Windows.Forms.Timer m_AlvrTimer = new System.Windows.Forms.Timer();
        /// <summary>
        /// USB/SteamVR poll timer (1 s). ConnectDevice or an auto-reconnect in UpdateDevice starts
        /// it; CheckSteamWork or DisConnectCurrentDev stops it.
        /// </summary>
        System.Windows.Forms.Timer m_CheckSteamVrTimer = new System.Windows.Forms.Timer();
        HuaveiVR2Manager m_HuaWeiVR2M = new HuaveiVR2Manager();
        ALVRListener m_AlvrListener;
        /// <summary>
        /// Bound to PhoneListBox and used as the lock object by both UpdateDevice and
        /// CheckTimeOutTimer.
        /// </summary>
        ObservableCollection<DeviceItemInfo> m_ALLDevList = new ObservableCollection<DeviceItemInfo>();
        EServerStatus m_ServerStatus;
        /// <summary>
        /// The device being connected or already connected, or null. While it is set, ConnectDevice
        /// refuses a second device and the timeout sweep keeps it in the list.
        /// </summary>
        DeviceItemInfo CurrentConnectedDev;

        /// <summary>
        /// Expiry sweep timer. Because it is a DispatcherTimer, its ticks run on the UI thread, the
        /// same thread UpdateDevice runs on.
        /// </summary>
        private DispatcherTimer m_RimoveTimer = new DispatcherTimer();

        /// <summary>
        /// ID of the last device chosen by the user. When it is non-empty and nothing is current, a
        /// newly seen device with this ID is reconnected automatically in UpdateDevice. It is
        /// cleared only by DisConnectCurrentDev.
        /// </summary>
        string StrAutoConnectDevID = "";

        public DevStatusPage _StatusPage = new DevStatusPage();
        EnvDetection EnvD = new EnvDetection();

        public MainPage()
        {
            InitializeComponent();
            TheApp.TheLoger.Log("主页面正在初始化！");
            TheApp.TheMainPage = this;
            // The listener is given this page, so it must be created after TheApp.TheMainPage is
            // assigned above.
            m_AlvrListener = new ALVRListener(this);
            MainFrame.Content = _StatusPage;

            TheApp.TheValrevioManager.SetWatcherPage(_StatusPage);
            TheApp.TheValrevioManagerUSB.SetWatcherPage(_StatusPage);

            //避免初始化的对UI影响
            TheApp.TheConfig.g_bLoadingConfig = false;

            // Subscribed before the list is bound, so the "no device" tip follows every add and
            // remove, including the Clear in UpdateDevice.
            m_ALLDevList.CollectionChanged += Phone_CollectionChanged;
            PhoneListBox.ItemsSource = m_ALLDevList;
            // The timers are only configured here; none of them starts until the page has loaded
            // or a device is connected.
            m_AlvrTimer.Interval = 2000;
            m_AlvrTimer.Tick += AlvrTimer_Tick;

            m_CheckSteamVrTimer.Interval = 1000;
            m_CheckSteamVrTimer.Tick += CheckSteamWork;
            m_RimoveTimer.Interval = new TimeSpan(0, 0, 0, 0, 1100);
            m_RimoveTimer.Tick += CheckTimeOutTimer;

            SetServerStatus(m_ServerStatus);
        }

        private void CheckSteamWork(object sender, EventArgs e)
        {
            // Needs CurrentConnectedDev to be set; the timer stops after the first hit or on a
            // disconnect.
            Process[] processes = Process.GetProcessesByName("vrserver");
            // Any vrserver process counts as SteamVR having started successfully for the current
            // device.
            if (processes.Length != 0)
            {
                SetServerStatus(EServerStatus.eConnected);
                CurrentConnectedDev.BShowDisConnected = true;
                UpdatePhoneList();
                m_CheckSteamVrTimer.Stop();
            }
        }

        // 每秒触发一次
        void CheckTimeOutTimer(object sender, EventArgs e)
        {
            //很不好的方式，但是是常态
            lock (m_ALLDevList)
            {
                // Stamps are compared with DateTime.Now ticks (100 ns units), so IsTimeValid
                // decides the expiry window.
                long NowTick = System.DateTime.Now.Ticks;
                // Walks backwards so that RemoveAt(i) does not shift the items that have not been
                // checked yet.
                for (int i = m_ALLDevList.Count - 1; i >= 0; --i)
                {
                    var item = m_ALLDevList[i];

                    if (!item.IsTimeValid(NowTick))
                    {
                        // The current device is never dropped, even if its stamp is stale, so that
                        // CurrentConnectedDev always stays in the list.
                        if (this.CurrentConnectedDev == null || this.CurrentConnectedDev.GetDevID() != item.GetDevID())
                            m_ALLDevList.RemoveAt(i);
                    }
                }
            }
        }

        private void OnPageLoaded(object sender, RoutedEventArgs e)
        {
            // Setup runs only while the status is still eUninitialize. On success the status moves
            // to eStoped, so later Loaded events skip this block; after a failed detection the
            // next load tries again.
            if (m_ServerStatus == EServerStatus.eUninitialize)
            {
                // Upgrade copies user settings from the previous application version once, and the
                // saved flag stops it from repeating.
                if (Properties.Settings.Default.UpgradeRequired)
                {
                    Properties.Settings.Default.Upgrade();
                    Properties.Settings.Default.UpgradeRequired = false;
                    Properties.Settings.Default.Save();
                }
                var ResultType = EnvD.Detection();
                if (ResultType == EEnvErrorType.ENoError)
                {
                    SetServerStatus(EServerStatus.eStoped);
                    // Discovery and the expiry sweep start only after the environment check
                    // passes; on failure only the error text is shown.
                    SearchDeviceWork();
                    m_RimoveTimer.Start();
                }
                else
                {
                    string strError = EnvD.GetErrorString(ResultType);
                    SetTipString(strError);
                }
            }
        }

        void SearchDeviceWork()
        {
            // Both sources feed the same handler, so Wi-Fi and USB devices share one list and one
            // ID space in GetDevID.
            m_AlvrListener.TheConncet += OnDevUpdate;
            m_AlvrListener.StartLisenter();
            m_HuaWeiVR2M.TheConncet += OnDevUpdate;
            m_HuaWeiVR2M.BeginSearch();
        }

        private void Phone_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (m_ALLDevList.Count == 0)
                NoDeviceTips.Visibility = Visibility.Visible;
            else
                NoDeviceTips.Visibility = Visibility.Hidden;
        }

        /*
         * 线程非安全，请放心使用lock， 唯一更新Device的点
         * */
        public void UpdateDevice(DeviceItemInfo devinfo)
        {
            // Runs on the UI thread through OnDevUpdate, so the lock only orders it against the
            // sweep, which runs on the same thread.
            lock (m_ALLDevList)
            {
                bool bexit = false;
                foreach (var item in m_ALLDevList)
                {
                    // A known ID only refreshes its timestamp; the existing item and its button
                    // flags are kept.
                    if (item.GetDevID() == devinfo.GetDevID())      // 设备已经连上了，更新连接时间
                    {
                        item.TimeStampTicks = devinfo.TimeStampTicks;
                        bexit = true;
                        break;
                    }
                }

                // 设备没连上
                if (!bexit)
                {
                    System.Console.WriteLine("收到了一个新的设备");
                    //如第一次没有连接过，下次有设备就不用显示连接按钮了

                    if (string.IsNullOrEmpty(StrAutoConnectDevID))
                    {
                        devinfo.BShowConnected = true;
                    }
                    else  //当前要连接的设备ID, 找到了的设备更新， 其他的都自动更新
                    {
                        if (CurrentConnectedDev == null)
                        {
                            // Example: the user connected device "A", then SetCurrentToNull
                            // cleared the current device but kept the ID. When "A" appears again
                            // as a new entry, the list is emptied, "A" becomes current and the
                            // SteamVR poll starts; any other ID just gets a Connect button.
                            if (StrAutoConnectDevID == devinfo.GetDevID())
                            {
                                m_ALLDevList.Clear();
                                CurrentConnectedDev = devinfo;
                                m_CheckSteamVrTimer.Start();
                            }
                            else
                                devinfo.BShowConnected = true;
                        }
                    }

                    // When a device is already current, a new arrival is added without changing
                    // its button flags.
                    m_ALLDevList.Add(devinfo);
                }
            }
        }

        public void UpdatePhoneList()
        {
            // Setting the source to null and back makes the ListBox rebuild its items, so changed
            // BShowConnected/BShowDisconnected flags are shown.
            PhoneListBox.ItemsSource = null;
            PhoneListBox.ItemsSource = m_ALLDevList;
        }

        private void OnDevUpdate(DeviceItemInfo devinfo)
        {
            // Invoke blocks the calling discovery thread until UpdateDevice has finished on the UI
            // thread.
            this.Dispatcher.Invoke(
                delegate ()
                {
                    UpdateDevice(devinfo);
                });
        }

        void AlvrTimer_Tick(object sender, System.EventArgs e)
        {
            if (CurrentConnectedDev == null || CurrentConnectedDev.Type != EDevType.eWifiDevice)
            {
                m_AlvrTimer.Stop();
                return;
            }

            // Order matters: refresh the socket, handle client state (which may start a connect),
            // then map the socket state to a server status.
            m_socket.Update();
            UpdateClients();
            UpdateServerStatus();
        }

        Dictionary<string, string> ParsePacket(string str)
        {
            // Each line is split at its first space into key and rest, e.g. "Connected 1\nName my
            // phone" gives {Connected: "1", Name: "my phone"}. Lines without a space are skipped,
            // and a repeated key makes Dictionary.Add throw.
            string[] lines = str.Split("\n".ToCharArray());
            Dictionary<string, string> dict = new Dictionary<string, string>();
            foreach (string line in lines)
            {
                string[] pair = line.Split(" ".ToCharArray(), 2);
                if (pair.Length != 2)
                    continue;
                dict.Add(pair[0], pair[1]);
            }
            return dict;
        }

        async void UpdateClientStatistics()
        {
            string response = await m_socket.SendCommand("GetStat");
            string[] lines = response.Split("\n".ToCharArray());

            int linecount = 0;
            foreach (string line in lines)
            {
                string[] pair = line.Split(" ".ToCharArray(), 2);
                if (pair.Length != 2)
                    continue;
                linecount++;
            }
        }

        int CountApkTimeOut;
        /// <summary>
        /// Counts Wi-Fi poll ticks seen while the headset reports connected; ResetTimeout sets it
        /// back to zero.
        /// </summary>
        public void EnCreaseTimeOut()
        {
            CountApkTimeOut++;
        }

        public void ResetTimeout()
        {
            CountApkTimeOut = 0;
        }

        async void UpdateClients()
        {
            // If the socket is not connected, the ALVR server is not reachable yet, so this tick
            // does nothing.
            if (!m_socket.Connected) //ALVR是否启动
            {
                return;
            }

            string response = await m_socket.SendCommand("GetConfig");            //查询手机状态

            // An empty reply, or a disconnect while the command was pending, skips this tick.
            if (response == "" || CurrentConnectedDev == null)
            {
                return;
            }
            // While the headset is connected, each tick sends it a no-hello message and returns
            // before pending requests are checked.
            if (ParsePacket(response)["Connected"] == "1")//手机已连接
            {
                SetServerStatus(EServerStatus.eConnected);
                WifiDeviceInfo conectedDev = CurrentConnectedDev.TheDevObj as WifiDeviceInfo;
                m_AlvrListener.SendNoHelloMsg(conectedDev);
                EnCreaseTimeOut();
                return;
            }
            else
            {
                // The switch to eStoped happens only on the connected-to-disconnected transition,
                // not on every tick without a headset.
                if (m_ServerStatus == EServerStatus.eConnected)//手机已断开
                {
                    SetServerStatus(EServerStatus.eStoped);
                }
            }
            
            // Request lines have the form "<name> <hasVersion 0|1> <version> <ip>"; the split
            // allows at most four fields, so any extra spaces stay in the IP field.
            response = await m_socket.SendCommand("GetRequests");          //查询连接请求
            // Checked again because a disconnect can run on the UI thread while the await above is
            // pending.
            if (CurrentConnectedDev == null)
                return;
            foreach (string line in response.Split("\n".ToCharArray()))
            {
                if (line == "")
                    continue;
                string[] pair = line.Split(" ".ToCharArray(), 4);
                if (pair.Length != 4)
                {
                    // A malformed line stops the Wi-Fi poll, but the remaining lines of this reply
                    // are still scanned.
                    m_AlvrTimer.Stop();
                    System.Console.WriteLine("Invalid server response: " + response.Replace("\n", "\r\n"));
                    continue;
                }
                string phone = pair[0];
                bool hasversion = pair[1]=="1";
                int version = int.Parse(pair[2]);
                string ip = pair[3];
                WifiDeviceInfo info = new WifiDeviceInfo(phone, ip, version, hasversion);
                // Only a request from the current device is accepted. Its fresh WifiDeviceInfo
                // replaces the stored one before ConnectPhone uses it.
                if (CurrentConnectedDev.GetDevID() == info.GetDevID())
                {
                    CurrentConnectedDev.TheDevObj = info;
                    ConnectPhone(info);
                    return;
                }
            }
        }

        void UpdateServerStatus()
        {
            if(m_socket.Status==ControlSocket.ServerStatus.CONNECTED)
            {
                // A live socket upgrades only eStoped or eStartingSteamVR to eStarted, so
                // eConnected is not downgraded here.
                if (this.m_ServerStatus == EServerStatus.eStoped || this.m_ServerStatus == EServerStatus.eStartingSteamVR)
                {
                    this.SetServerStatus(EServerStatus.eStarted);
                }
            }
            else
            {
                // While SteamVR is still starting, the socket may not be up yet, so that state is
                // left alone. Otherwise the headset is disconnected on every tick, but
                // SetServerStatus ignores the repeated eStoped.
                if(m_ServerStatus != EServerStatus.eStartingSteamVR)
                {
                    OBTAVEX.ValrevioDevice.DisConnectMi("");
                    SetServerStatus(EServerStatus.eStoped);
                }
            }
        }

        bool CheckSteamRunning()
        {            
            Process[] processes = Process.GetProcessesByName("vrserver");
            if (processes.Length == 0)
            {
                return false;
            }
            return true;
        }

        public void StopShowBattery()
        {
            m_notifyUserBatteryDlg.HideTipWnd();
        }

        /// <summary>
        /// The checks run in this order: one device at a time, SteamVR not already running, then
        /// the per-type driver check and install. Any failure returns before state changes.
        /// </summary>
        public void ConnectDevice(DeviceItemInfo DevItem)
        {
            if (CurrentConnectedDev != null)
            {
                System.Windows.MessageBox.Show("请先断开当前连接后，再连接其他设备");
                return;
            }
            if (CheckSteamRunning())
            {
                SetTipString("Steam VR(vrserver)正在运行，请先结束Steam VR");
                return;
            }
            if (DevItem.Type == EDevType.eUSBDevice)
            {
                // USB devices need an NVIDIA driver of at least version 13.9793 as reported by
                // EnvDetection.
                if (EnvD.NvidiaDriverVersion < new Version(13, 9793))
                {
                    SetTipString("您的显卡驱动需要更新到最新版本，或您的显卡性能不足。");
                    return;
                }
                ValrevioWpfCommon.CommonFun.InstallHuaWeiOnly();
            }
            else if (DevItem.Type == EDevType.eWifiDevice)
            {
                ValrevioWpfCommon.CommonFun.InstallValrevioOnly();
            }
            else
            {
                System.Console.WriteLine("未知设备类型");
                return;
            }
            if (DevItem.Type == EDevType.eWifiDevice)
            {
                // 保存设置
                m_config.Save();

                // 更新连接列表
                m_socket.Update();

                // The Wi-Fi path saves the config and refreshes the socket before polling starts,
                // so the first tick sees the current server state.
                m_AlvrTimer.Start();
                TheApp.TheValrevioManager.StartValrevioDevice();
            }
            else if(DevItem.Type == EDevType.eUSBDevice)
            {
                m_CheckSteamVrTimer.Start();
            }

            // Sets eStartingSteamVR before SteamVR is launched, which stops UpdateServerStatus
            // from dropping back to eStoped while the server is coming up.
            SetConnectDevInfo(DevItem);
            //启动SteamVR,当apk连接成功，服务端启动成功，会启动SteamVR
            Process.Start("steam://rungameid/250820");
        }

        public void SetConnectDevInfo(DeviceItemInfo devinfo)
        {
            if (devinfo == null)
                return;

            CurrentConnectedDev = devinfo;
            // The ID is remembered so that UpdateDevice can reconnect this device automatically if
            // it reappears while nothing is current.
            StrAutoConnectDevID = devinfo.GetDevID();
            //更变状态
            SetServerStatus(EServerStatus.eStartingSteamVR);

            foreach (var item in m_ALLDevList)
                item.BShowConnected = false;

            // devinfo must already be in m_ALLDevList; IndexOf returns -1 otherwise and Move
            // throws.
            m_ALLDevList.Move(m_ALLDevList.IndexOf(devinfo), 0);
            UpdatePhoneList();
        }

        /// <summary>
        /// Needs CurrentConnectedDev to be non-null, because its flag is cleared before the
        /// reference is dropped.
        /// </summary>
        public void DisConnectCurrentDev()
        {
            KillSteamVR();
            m_CheckSteamVrTimer.Stop();
            // Entering eStoped restarts the USB manager through SetServerStatus.
            SetServerStatus(EServerStatus.eStoped);
            CurrentConnectedDev.BShowDisConnected = false;

            foreach (var item in m_ALLDevList)
                item.BShowConnected = true;

            UpdatePhoneList();
            // The auto-connect ID is cleared here, unlike in SetCurrentToNull, so a user
            // disconnect turns auto-reconnect off.
            StrAutoConnectDevID = "";
            SetCurrentToNull();
        }

        public void SetCurrentToNull()
        {
            CurrentConnectedDev = null;
            _StatusPage.ClearConnectStatusBut(OBTAVEX.EValrevioDeviceType.eUnknownDevice);
        }

        async public void ConnectPhone(WifiDeviceInfo info)
        {
            // Needs CurrentConnectedDev to be set, since a successful reply marks it as
            // disconnectable.
            if (info == null) return;
            if (!info.VersionOk)
            {
                SetTipString("Please check the version");
                return;
            }
            string response = await SendCommand("Connect " + info.StrPhoneIP);//连接请求
            // Only the exact reply "OK\n" counts as success; any other text shows the failure tip.
            if (response == "OK\n")
            {
                SetServerStatus(EServerStatus.eConnected);
                CurrentConnectedDev.BShowDisConnected = true;
                UpdatePhoneList();
                OBTAVEX.ValrevioDevice.ConnectMiByIp(info.GetIPString());
            }
            else
            {
                SetTipString("连接失败了，检查一下你的运行环境吧！");
            }
        }

        string StrExeName = ".exe";
        public void RunEXE(string strPath)                                      //运行exe文件
        {
            // Any path containing ".exe" anywhere is started; other paths are ignored.
            if (strPath.Contains(StrExeName))
            {
                var processInfo = new ProcessStartInfo();
                //Need to set working directory so steam.dll can be loaded.
                processInfo.WorkingDirectory = Path.GetDirectoryName(strPath);
                processInfo.FileName = strPath;

                Process.Start(processInfo);
            }
        }

        MelbeTro.Dialogs.NotifyUserBatteryDlg m_notifyUserBatteryDlg = new Dialogs.NotifyUserBatteryDlg();

        //通过状态更新采取相应措施
        public void SetServerStatus(EServerStatus status)                     
        {
            // Setting the same status again does nothing, so pollers can call this every tick
            // without redrawing or toggling the USB manager.
            if (m_ServerStatus == status)
                return;
            m_ServerStatus = status;

            switch (status)
            {
                case EServerStatus.eUninitialize:
                    StatusLabel.Content = "未启动";
                    StatusLabel.Foreground = new SolidColorBrush(Color.FromArgb(200, 200, 0, 0));
                    RefreshDisConBtn.Visibility = Visibility.Hidden;
                    StatusTip.Text = "程序初始化出现错误，请检查你的环境。。。";
                    break;
                case EServerStatus.eStoped:
                    StatusLabel.Content = "未启动";
                    StatusLabel.Foreground = new SolidColorBrush(Color.FromArgb(200, 200, 0, 0));
                    RefreshDisConBtn.Visibility = Visibility.Visible;
                    StatusTip.Text = "请在右侧设备列表中选择您要连接的设备。若连接有问题，请访问官网查看连接教程。官网地址：www.vr-assistant.example";
                    // The USB manager runs only while the server is stopped, and eStarted and
                    // eConnected stop it again.
                    TheApp.TheValrevioManagerUSB.StartValrevioDevice();
                    break;
                case EServerStatus.eStartingSteamVR:
                    StatusLabel.Content = "启动中";
                    StatusLabel.Foreground = new SolidColorBrush(Color.FromArgb(200, 232, 76, 76));
                    StatusTip.Text = "SteamVR 启动中。。。";
                    break;
                case EServerStatus.eStarted:
                    StatusLabel.Content = "已启动";
                    StatusLabel.Foreground = new SolidColorBrush(Color.FromArgb(200, 0, 200, 0));
                    StatusTip.Text = "服务已经启动，待连接投屏设备。";
                    AnimationRotateRefresh();
                    TheApp.TheValrevioManagerUSB.StopValrevioDevice();
                    break;
                case EServerStatus.eConnected:
                    StatusLabel.Content = "已连接成功";
                    StatusLabel.Foreground = new SolidColorBrush(Color.FromArgb(255, 83, 230, 76));
                    StatusTip.Text = "投屏已连接成功";
                    TheApp.TheValrevioManagerUSB.StopValrevioDevice();
                    break;
            }
        }
        
        public void SetCourseType(ECoursType type)
        {
            // The course type is written to the config file as soon as it is set.
            TheApp.TheConfig.SettingData.CoursType = type;
            TheApp.TheConfig.SaveConfigFile();
        }

        //设备状态重新显示在主页面上
        public void GainDeviceFocus()
        {
            // Points both managers back at this page's status view; the constructor performs the
            // same binding.
            TheApp.TheValrevioManager.SetWatcherPage(_StatusPage);
            TheApp.TheValrevioManagerUSB.SetWatcherPage(_StatusPage);
        }

        public bool SaveConfig()
        {
            return m_config.Save();
        }

        private void LoadSettings()
        {
            // Same one-time settings upgrade as in OnPageLoaded.
            if (Properties.Settings.Default.UpgradeRequired)
            {
                Properties.Settings.Default.Upgrade();
                Properties.Settings.Default.UpgradeRequired = false;
                Properties.Settings.Default.Save();
            }
        }
                
        public void KillSteamVR()
        {
            // Only the first vrmonitor process found is killed.
            Process[] process = Process.GetProcessesByName("vrmonitor");
            if (process.Length != 0)
            {
                process[0].Kill();
            }
        }
        //旋转刷新
        private void OnRotateRefresh(object sender, RoutedEventArgs e)        
        {
            AnimationRotateRefresh();
        }

        //旋转刷新
        void AnimationRotateRefresh()
        {
            // The as-cast gives null if the resource is not a Storyboard, and the animation is
            // then skipped.
            Storyboard storyboard = RefreshDisConBtn.FindResource("StoryRefreshRotate") as Storyboard;
            if (storyboard != null)
            {
                storyboard.Begin();
            }
        }

        public Task<string> SendCommand(string strCommand)
        {
            return m_socket.SendCommand(strCommand);
        }

        public void SetTipString(string strTips)
        {
            StatusTip.Text = strTips;
        }

        async public void DisConnectPhone()
        {
            // The status goes to eStarted before the Disconnect command is sent, so UpdateClients
            // will not report eStoped during the switch.
            SetServerStatus(EServerStatus.eStarted);
            OBTAVEX.ValrevioDevice.DisConnectMi("");
            await m_socket.SendCommand("Disconnect");
        }

        private void ShowSysBtnClicked(object sender, RoutedEventArgs e)
        {
            // Each click toggles the system requirements tip between visible and hidden.
            if (SysNeedTip.Visibility == Visibility.Visible)
                SysNeedTip.Visibility = Visibility.Hidden;
            else
                SysNeedTip.Visibility = Visibility.Visible;
        }

    }
}
