/*
 * Main window that stays alive in the tray: closing it only hides it. The tray icon, a tray menu,
 * a configurable close button and a hooked window message bring it back or end the app. On load it
 * builds the main and settings pages once and swaps them in a frame, and a flag makes the settings
 * button toggle between the two. A full exit goes through CloseTheApp, which calls KillSteamVR on
 * the main page, closes the logger, runs RemoveSomePath, saves settings and disposes the tray icon
 * before shutting down.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Forms;
using OBTAVEX;
using MelbeTro.Pages;
using MelbeTro.CoreFiles;
using ValrevioWpfCommon;

namespace MelbeTro
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        NotifyIcon mNotifyIcon;

        public MelbeTro.Pages.MainPage theMainPage;

        SettingPage theSettingPage;

        bool isInSettingPage;

        public MainWindow()
        {
            // Registered before the XAML loads, so TheApp.TheMainWindow is already set for
            // anything that loading triggers.
            TheApp.TheMainWindow = this;
            InitializeComponent();
            InitialTray();
        }

        /// <summary>
        /// 重启应用程序
        /// </summary>
        public void RestartApp()
        {
            System.Windows.Application.Current.Shutdown();
            // Shutdown ends the WPF app, and the Windows Forms Restart starts a new copy of the
            // executable.
            System.Windows.Forms.Application.Restart();
        }

        #region TrayIcon

        void InitialTray()
        {
            mNotifyIcon = new NotifyIcon();
            mNotifyIcon.Visible = true;
            mNotifyIcon.Text = "VALREVIO HOME";
            // Reads the icon file from an Assets folder next to the executable, not from embedded
            // resources.
            mNotifyIcon.Icon = new System.Drawing.Icon(System.Windows.Forms.Application.StartupPath + "//Assets/ValrevioLogo48.ico");
            mNotifyIcon.MouseDoubleClick += NotifyIcon_MouseDBClick;
            // Single and double clicks share one handler, and only the left button restores the
            // window.
            mNotifyIcon.MouseClick += NotifyIcon_MouseDBClick;
            // The tray menu has a single Exit item, whose text comes from the TrayMenuExit
            // resource string.
            var item1 = new System.Windows.Forms.MenuItem(this.FindResource("TrayMenuExit") as string);
            item1.Click += Exit_Click;
            var menuItems = new [] { item1 };
            mNotifyIcon.ContextMenu = new System.Windows.Forms.ContextMenu(menuItems);
        }

        //托盘提示显示未读消息数
        public void SetNotReadNumber(int nCount)
        {
            // For example, a count of 3 appends " (3)" to the tray text, while 0 or less restores
            // the plain text.
            mNotifyIcon.Text = nCount > 0 ? "VALREVIO HOME (" + nCount + ")" : "VALREVIO HOME";
        }

        public void CloseTheApp()
        {
            theMainPage.KillSteamVR();

            TheApp.TheLoger.Close();
            OpenVRPath.RemoveSomePath();
            MelbeTro.Properties.Settings.Default.Save();
            // Disposing the NotifyIcon removes it from the tray at once, instead of leaving a
            // stale icon until the mouse passes over it.
            mNotifyIcon.Dispose();
            System.Windows.Application.Current.Shutdown();
        }

        private void Exit_Click(object sender, EventArgs e)
        {
            CloseTheApp();
        }

        private void NotifyIcon_MouseDBClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                ShowMainWindow();
            }
        }

        public void ShowMainWindow()
        {
            this.WindowState = WindowState.Normal;
            this.Show();
            this.Activate();
            this.Focus();
        }
        #endregion

        private void MainWindowLoaded(object sender, RoutedEventArgs e)
        {
            NativeInterfaces.EnableBlur(this);


            // Each page is created only once, so any state it holds survives later navigation and
            // repeated Loaded events.
            if (theSettingPage == null)
            {
                theSettingPage = new SettingPage();
            }
            if (theMainPage == null)
            {
                theMainPage = new MainPage();
            }
            MainFrame.Content = theMainPage;

            // The hook needs the window's HWND, which exists once the window has loaded.
            EnableWndProc();
        }

        void EnableWndProc()
        {
            var hs = PresentationSource.FromVisual(this) as System.Windows.Interop.HwndSource;
            if (hs != null)
            {
                hs.AddHook(new System.Windows.Interop.HwndSourceHook(WndProc));
            }
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            switch (msg)
            {
                // Message 1025 restores and activates this window; every other message passes
                // through without setting handled.
                case 1025:
                    {
                        ShowMainWindow();
                    }
                    break;

            }
            return hwnd;
        }


        #region Button event

        private void OnCloseBtnClicked(object sender, RoutedEventArgs e)
        {
            // The close-instance setting exits the app; any other setting only hides the window
            // and leaves the tray icon to restore it.
            if (TheApp.TheConfig.SettingData.AppCloseType == EAppCloseType.eCloseInstance)
            {
                CloseTheApp();
            }
            else
            {
                Hide();
            }
        }

        private void OnMouseMoveWindow(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }

        private void OnHomeClicked(object sender, RoutedEventArgs e)
        {
            NavicateToMainPage();
        }

        public  void NavicateToMainPage()
        {
            MainFrame.Content = theMainPage;
            isInSettingPage = false;
        }

   
        private void OnSettingClicked(object sender, RoutedEventArgs e)
        {
            NavicateToSetting();
        }

        public  void NavicateToSetting()
        {
            // Pressing settings while already on that page returns to the main page, so the button
            // toggles.
            if (isInSettingPage == true)
            {
                NavicateToMainPage();
                return;
            }
            MainFrame.Content = theSettingPage;
            isInSettingPage = true;
        }

        public void GoBackToMsgListPage()
        {
            // The settings flag is left unchanged here, so the next settings click still checks
            // its earlier value.
            MainFrame.Content = TheApp.TheMsgPage;
        }

        //隐藏主窗口，只显示小窗口
        public void ShowMiniMode()
        {
            Hide();
            // Creates the dialog only when TheApp has none registered yet.
            if (TheApp.TheMiniDialog == null)
            {
                new MelbeTro.Dialogs.MiniStatusDlg();
            }
            TheApp.TheMiniDialog.GainDeviceFocus();
            TheApp.TheMiniDialog.Show();
        }

        private void OnMinSizeClicked(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }

        private void OnMainWndClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Hide();
            // Cancelling the close keeps the window so the tray can show it again.
            e.Cancel = true;
        }
        #endregion
    }
}
