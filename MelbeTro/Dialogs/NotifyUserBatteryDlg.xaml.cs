/*
 * Shows a notice window one second after ShowTipWnd is called, using a timer that shows the window
 * on its first tick. HideTipWnd stops that timer and hides the window, so it also cancels a show
 * that is still pending. The confirm button calls HideTipWnd, and dragging with the left button
 * held moves the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace MelbeTro.Dialogs
{
    /// <summary>
    /// NotifyUserBatteryDlg.xaml 的交互逻辑
    /// </summary>
    /// 
    public partial class NotifyUserBatteryDlg : Window
    {
        DispatcherTimer m_ShowTimer = new DispatcherTimer();

        public NotifyUserBatteryDlg()
        {
            InitializeComponent();
            InitTimer();
        }

        public void ShowTipWnd()
        {
            m_ShowTimer.Start();
        }

        public void HideTipWnd()
        {
            m_ShowTimer.Stop();
            Hide();
        }

        void InitTimer()
        {
            m_ShowTimer.Interval = new TimeSpan(0, 0, 1);
            m_ShowTimer.Tick += ShowTipWndImp;
        }

        void ShowTipWndImp(object sender, EventArgs e)
        {
            // Stopping the timer here makes each ShowTipWnd call show the window only once,
            // instead of showing it again every second.
            m_ShowTimer.Stop();
            Show();
        }

        void OnMouseMoveWindow(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
                DragMove();
        }

        void OnUserConfirmClicked(object sender, RoutedEventArgs e)
        {
            HideTipWnd();
        }
    }
}
