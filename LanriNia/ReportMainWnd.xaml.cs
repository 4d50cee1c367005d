/*
 * Shows a topmost error-report window built from the command-line arguments and, on confirm, can
 * upload the report and restart MelbeTro.exe. The constructor joins the arguments into the error
 * text, and InitDlgErroInfo fills theErrorInfo and the labels from it. OnConfirmClicked either
 * closes the window at once or leaves closing to FinishSend, which the HTTP client invokes after
 * the send.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using ValrevioWpfCommon;

namespace LanriNia
{
    /// <summary>
    /// ReportMainWnd.xaml 的交互逻辑
    /// </summary>
    public partial class ReportMainWnd : Window
    {
        public ReportMainWnd()
        {
            InitializeComponent();

            this.Topmost = true;

            string[] args = Environment.GetCommandLineArgs();
            // Index 0 is the program path, so a length of one means no report text was passed, and
            // the app shuts down instead of showing an empty report.
            if (args.Length <= 1)
            {
                MessageBox.Show("没有参数哦！");
                System.Windows.Application.Current.Shutdown();
                return;
            }

            string bugReport = "";
            // Arguments are joined with no separator, so an unquoted command line "disk full"
            // arrives as "disk" and "full" and becomes "diskfull".
            for( int i=1; i < args.Length ; ++i )
            {
                bugReport += args[i];
            }

            InitDlgErroInfo(bugReport);
        }

        public void InitDlgErroInfo(string errorDetail)
        {
            theErrorInfo.ErroDetails = errorDetail;
            theErrorInfo.MacAddr = CommonFun.GetMacAddr();
            theErrorInfo.StrSystemInfo = "Win10";
            // The literal # characters stay in the output, giving # plus eight date digits plus #
            // plus six time digits, so the ID is the GetMacAddr value followed by that stamp and
            // differs per machine per second.
            string time = DateTime.Now.ToString("#yyyyMMdd#HHmmss");
            theErrorInfo.ErroID = theErrorInfo.MacAddr + time;

            LabelErrorID.Content = theErrorInfo.ErroID;

            DetailInfoText.Text = errorDetail;
        }

        void OnCloseAction(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void OnDragMoveWnd(object sender, MouseEventArgs e)
        {
            if(e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            NativeInterfaces.EnableBlur(this);
        }

        private void OnShowDetailBtn(object sender, RoutedEventArgs e)
        {
            if(DetailInfoBorder.Visibility == Visibility.Visible)
            {
                ShowDetail(false);
            }
            else
            {
                ShowDetail(true);
            }
        }

        /// <summary>
        /// The detail view hides ConfirmBtn and OperationBorder, so the report cannot be confirmed
        /// until the user switches back.
        /// </summary>
        private void ShowDetail(bool bShow)
        {
            if (bShow)
            {
                ShowErroDetailBtn.Content = "返 回";
                DetailInfoBorder.Visibility = Visibility.Visible;
                ConfirmBtn.Visibility = Visibility.Hidden;
                OperationBorder.Visibility = Visibility.Hidden;
            }
            else
            {
                ShowErroDetailBtn.Content = "错误信息";
                DetailInfoBorder.Visibility = Visibility.Hidden;
                ConfirmBtn.Visibility = Visibility.Visible;
                OperationBorder.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Set on the first confirm click so that later clicks return at once while an upload is
        /// pending, instead of sending the report again or starting another restart.
        /// </summary>
        bool isExiting=false;
        ErroInfo theErrorInfo = new ErroInfo();
        private void OnConfirmClicked(object sender, RoutedEventArgs e)
        {
            if (isExiting)
            {
                return;
            }

            isExiting = true;

            // The upload runs asynchronously, so this method continues to the restart step without
            // waiting for the reply.
            if ( SendRepCheckBtn.IsChecked.Value)
            {
                theErrorInfo.UserSendContent = UserUploadInfo.Text;
                ValrevioHttpClient client = new ValrevioHttpClient();
                client.SetSendFinishHandler(FinishSend);
                client.ReportAppError(theErrorInfo);
            }

            if (RestartCheckBtn.IsChecked.Value)
            {
                // Only the first process named MelbeTro is killed; the new one is started from a
                // path built on Environment.CurrentDirectory.
                System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcessesByName("MelbeTro");
                if (processes.Count() > 0)
                {
                    processes[0].Kill();
                }
                // Any exception from starting the process is swallowed, so the close step below
                // still runs.
                try
                {
                    System.Diagnostics.Process p = new System.Diagnostics.Process();
                    System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
                    startInfo.FileName = Environment.CurrentDirectory + "\\MelbeTro.exe";
                    startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
                    p.StartInfo = startInfo;
                    p.StartInfo.UseShellExecute = false;
                    p.Start();
                }
                catch { }
            }

            // Without a report to wait for, nothing else closes the window.
            if (!SendRepCheckBtn.IsChecked.Value)
            {
                Close();
            }
        }

        /// <summary>
        /// Registered as the client's eventSendFinish handler; it closes the window once the upload
        /// attempt has finished.
        /// </summary>
        private void FinishSend()
        {
            Close();
        }
    }
}
