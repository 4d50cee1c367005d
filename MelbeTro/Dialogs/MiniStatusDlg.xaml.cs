/*
 * Shows a half-scale DevStatusPage in a small window that sits at the bottom-right of the work
 * area, stays off the taskbar and registers itself as TheApp.TheMiniDialog in its constructor.
 * GainDeviceFocus restores the window and hands its page to TheValrevioManager through
 * SetWatcherPage. Closing and switching to the big window both give focus back to TheMainPage and
 * hide rather than close, so the same instance and page can be shown again.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using MelbeTro.CoreFiles;
using MelbeTro.Pages;
using ValrevioWpfCommon;

namespace MelbeTro.Dialogs
{
    /// <summary>
    /// MiniStatusDlg.xaml 的交互逻辑
    /// </summary>
    public partial class MiniStatusDlg : Window
    {
        /// <summary>
        /// A single page instance for the dialog's lifetime: OnLoaded places it in MainFrame, and
        /// GainDeviceFocus passes this same object to SetWatcherPage.
        /// </summary>
        DevStatusPage _StatusPage = new DevStatusPage();
        public MiniStatusDlg()
        {
            TheApp.TheMiniDialog = this;
            InitializeComponent();
            this.ShowInTaskbar = false;
        }
        
        //聚焦设备 
        public void GainDeviceFocus()
        {

            this.WindowState = WindowState.Normal;

            TheApp.TheValrevioManager.SetWatcherPage(_StatusPage);

        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            NativeInterfaces.EnableBlur(this);

            // Scales about the top-left corner (origin 0,0) to half size, so a page laid out 400
            // pixels wide draws 200 pixels wide.
            ScaleTransform scaleTransfomr = new ScaleTransform(0.5,0.5,0,0);
            _StatusPage.RenderTransform = scaleTransfomr;
            MainFrame.Content = _StatusPage;

            MoveWindowToBottomRight();
        }

        private void DragMoveThisWnds(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }

        private void MoveWindowToBottomRight()
        {
            // WorkArea leaves out the taskbar; with a 1920x1040 work area and a 300x200 window,
            // Left becomes 1620 and Top becomes 840.
            this.Left = SystemParameters.WorkArea.Width - this.Width;
            this.Top = SystemParameters.WorkArea.Height - this.Height;
        }

        private void CloseBtnClicked(object sender, RoutedEventArgs e)
        {
            TheApp.TheMainPage.GainDeviceFocus();
            // Hide keeps the window alive, so TheApp.TheMiniDialog still refers to a usable
            // instance afterwards.
            this.Hide();
        }

        private void OnShowBigWindow(object sender, RoutedEventArgs e)
        {
            TheApp.TheMainPage.GainDeviceFocus();
            this.Hide();
            TheApp.TheMainWindow.Show();
        }
        
    }
}
