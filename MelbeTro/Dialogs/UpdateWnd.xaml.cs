/*
 * Downloads an update file with WebClient into the app data folder while showing the version,
 * description and progress. When a downloaded .exe finishes, it starts that file and closes the
 * app. StartDownLoad ignores calls while a download runs, and the completion handler clears that
 * flag. Closing the window cancels the download; a forced update then closes the whole app,
 * otherwise the main window is shown again.
 */
using MelbeTro.CoreFiles;
using MelbeTro.Pages;
using ValrevioWpfCommon;
using System;
using System.ComponentModel;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MelbeTro.Dialogs
{
    /// <summary>
    /// UpdateWnd.xaml 的交互逻辑
    /// </summary>
    public partial class UpdateWnd : System.Windows.Window
    {
        WebClient webClient = new WebClient();
        bool bDownloading = false;
        string FileName;
        /// <summary>
        /// Overwritten by each StartDownLoad call; the default applies only if the window is closed
        /// before any download starts.
        /// </summary>
        bool bFourceUpdate = true;//强制更新
        public UpdateWnd()
        {
            InitializeComponent();
            webClient.DownloadProgressChanged += OnDownloadProgressChanged;
            webClient.DownloadFileCompleted += OnDownloadFileCompleted;
            this.ShowInTaskbar = false;
        }
        public void StartDownLoad(VersionInfo versionInfo,bool bForce)
        {
            if (bDownloading)
                return;
            bFourceUpdate = bForce;
            this.bDownloading = true;
            NewVersionInfo.Text = versionInfo.description;
            versionLabel.Content = "V"+versionInfo.versionname;
            DownloadValueProgress.Value = 0;
            string file = versionInfo.url;
            // Takes the text after the last slash; with no slash Pos is -1, so Substring(0) keeps
            // the whole string.
            int Pos = file.LastIndexOf('/');
            // Only the name part is kept, so the file stays in the data folder.
            this.FileName = System.IO.Path.GetFileName(file.Substring(Pos + 1));
            string Path = CommonFun.GetAppDataDir()+FileName;
            DownLoadFile(file,Path);
        }
        private void DownLoadFile(string remotePath,string localPath)
        {
            webClient.DownloadFileAsync(new Uri(remotePath), localPath);
        }
        private void OnDownloadProgressChanged(object sender,DownloadProgressChangedEventArgs e)
        {
            this.DownloadValueProgress.Value = e.ProgressPercentage;
        }
        private void OnDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            this.bDownloading = false;
            // Cancellation from OnCloseAction and web errors end quietly; any other error falls
            // through to the .exe check.
            if (e.Cancelled) return;
            if (e.Error is System.Net.WebException)
            {
                return;
            }
            // Only a name containing .exe is started; any other file stays in the data folder and
            // the app keeps running.
            if (this.FileName.Contains(".exe"))
            {
                System.Diagnostics.Process.Start(CommonFun.GetAppDataDir()+FileName);
                TheApp.TheMainWindow.CloseTheApp();
            }
        }

        private void OnCloseAction(object sender, RoutedEventArgs e)
        {
            if(bFourceUpdate)
            {
                TheApp.TheMainWindow.CloseTheApp();
            }
            else
            {
                TheApp.TheMainWindow.Show();
            }
            // Runs after the choice above; a cancelled download reaches OnDownloadFileCompleted
            // with Cancelled set and does nothing more.
            webClient.CancelAsync();
            this.Close();
        }

        private void OnDragMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            NativeInterfaces.EnableBlur(this);
        }
    }
}
