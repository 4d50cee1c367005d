/*
 * Shows one shared topmost tip window with a message and hides it after a given number of seconds.
 * ShowTips sets the text, starts the DispatcherTimer with the new interval and shows the window.
 * On the tick the timer stops and the window is hidden, not closed, so the same instance can be
 * shown again.
 */
using System;
using System.Windows;
using ValrevioWpfCommon;

namespace MelbeTro.Dialogs
{
    public partial class TimerTipsWnd : Window
    {
        System.Windows.Threading.DispatcherTimer timer = new System.Windows.Threading.DispatcherTimer();
        public TimerTipsWnd()
        {
            InitializeComponent();
            this.Topmost = true;
            this.ShowInTaskbar = false;
            timer.Tick += OnCloseWnd;
        }
        public void SetTipString(string strContent,int seconds)
        {
            TipsLabel.Text = strContent;
            timer.Interval = new TimeSpan(0, 0, seconds);
            timer.Start();
        }
        private void OnCloseWnd(object sender,EventArgs e)
        {
            timer.Stop();
            this.Hide();
        }

        //保证这个窗口始终就一份，不用重构
        private static TimerTipsWnd wnd = new TimerTipsWnd();
        public static void ShowTips(string strContent,int seconds)
        {
            wnd.SetTipString(strContent, seconds);
            wnd.Show();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            NativeInterfaces.EnableBlur(this);
        }
    }
}
