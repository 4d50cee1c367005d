/*
 * Settings page for sound, turn button and close behaviour, which also checks for and offers new
 * app versions. The constructor registers the page as TheApp.TheSettingPage, sets the radio
 * buttons with g_bLoadingConfig raised, then starts the version query. A version response passes
 * through SetNewVersionDelegate, which validates it and marshals SetNewVersion onto the UI thread
 * to show the forced or advisory dialog and the new-version labels. OnUpdateClicked opens the
 * download window only after a valid version has been stored. Each choice handler writes the
 * setting, saves it and shows a save tip for two seconds.
 */
#region using directives

using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using MelbeTro.CoreFiles;
using MelbeTro.Dialogs;
using Newtonsoft.Json;

using System.Security.Principal;
using System.Windows.Threading;

using MelbeTro.Properties;
using File = System.IO.File;
#endregion

namespace MelbeTro.Pages
{
    public partial class SettingContentControl : UserControl
    {
        /// <summary>
        /// Hides the save tip; ShowSaveTips restarts it on every save.
        /// </summary>
        readonly DispatcherTimer m_TipSaveTimer = new DispatcherTimer();
        /// <summary>
        /// Last version from the server; bVerSionValid becomes true once a response had code "0000"
        /// and a version name, even when that version is not newer.
        /// </summary>
        VersionInfo versionInfo = null;
        bool bVerSionValid = false;
        /// <summary>
        /// Initializes a new instance of the <see cref="SettingContentControl"/> class.
        /// </summary>
        public SettingContentControl()
        {
            InitializeComponent();
            TheApp.TheSettingPage = this;
            ThisVersionLabel.Content = "V" + TheApp.TheConfig.AppVersion();

            // Setting IsChecked in LoadSettingData raises the Checked handlers; while this flag is
            // true they skip writing the setting and the restart prompt.
            TheApp.TheConfig.g_bLoadingConfig = true;
            LoadSettingData();
            TheApp.TheConfig.g_bLoadingConfig = false;

            TheApp.TheHttpClient.QuerryAppVersion();
            InitTimer();

        }

        void InitTimer()
        {
            m_TipSaveTimer.Interval = new TimeSpan(0, 0, 2);
            m_TipSaveTimer.Tick += HideSaveTips;
        }

        public void ShowSaveTips()
        {
            // Stopping before starting restarts the interval, so the tip stays up for two seconds
            // after the latest save.
            m_TipSaveTimer.Stop();
            SaveTipLabel.Visibility = System.Windows.Visibility.Visible;
            m_TipSaveTimer.Start();
        }

        void HideSaveTips(object sender, EventArgs e)
        {
            // Stopping here makes each ShowSaveTips produce a single tick.
            m_TipSaveTimer.Stop();
            SaveTipLabel.Visibility = System.Windows.Visibility.Hidden;
        }

        void LoadSettingData()
        {
            if (Settings.Default.enableSound)
            {
                CheckSoundOn.IsChecked = true;
            }
            else
            {
                CheckSoundOff.IsChecked = true;
            }

            // If TurnButton holds none of the three values, no turn radio button is checked.
            var eTurn = TheApp.TheConfig.SettingData.TurnButton;
            if (eTurn == ETurnButton.eBtnMenu)
            {
                CheckTurnMenu.IsChecked = true;
            }
            else if (eTurn == ETurnButton.eBtnGrip)
            {
                CheckTurnGrip.IsChecked = true;
            }
            else if (eTurn == ETurnButton.eBtnTotch)
            {
                CheckTurnTotch.IsChecked = true;
            }

            if (TheApp.TheConfig.SettingData.AppCloseType == EAppCloseType.eMinSize)
            {
                CheckCloseMinSize.IsChecked = true;
            }
            else
            {
                CheckCloseApp.IsChecked = true;
            }
        }

        /// <summary>
        /// UI work goes through Dispatcher.Invoke, so this can be called from a thread other than
        /// the UI thread.
        /// </summary>
        public void SetNewVersionDelegate(string strConTent)
        {
            VersionResponse appResponse = JsonConvert.DeserializeObject<VersionResponse>(strConTent);
            if (appResponse == null)
            {
                return;
            }

            // Only responseCode "0000" counts as success.
            if (!appResponse.responseCode.Equals("0000"))
            {
                return;
            }

            versionInfo = appResponse.version;
            if (versionInfo.versionname == null)
            {
                return;
            }

            // Valid is set before the newer check; e.g. server code 12 and app code 12 marks it
            // valid but shows no dialog, so a manual update is still allowed.
            bVerSionValid = true;
            if (versionInfo.versioncode <= TheApp.TheConfig.AppVersionCode())
            {
                return;
            }

            this.Dispatcher.Invoke(
            new System.Action(() => { SetNewVersion(); }));
        }

        void SetNewVersion()
        {
            if (versionInfo == null)
            {
                return;
            }

            // Flag 1 means a forced update: the forced dialog is shown and the method returns
            // before the version labels change.
            if (versionInfo.flag == 1)
            {
                ForceUpdateDlg dlg = new ForceUpdateDlg(versionInfo);
                dlg.ShowDialog();
                return;
            }
            else
            {
                // A version whose name matches IgnoreVersion gets no advisory dialog, but the
                // labels below still show it.
                if (!versionInfo.versionname.Equals(TheApp.TheConfig.SettingData.IgnoreVersion))
                {
                    AdviseUpdateDlg advise = new AdviseUpdateDlg(versionInfo);
                    advise.ShowDialog();
                }
            }

            IsNewestVersionLabel.Visibility = Visibility.Hidden;
            UpdateBtn.Visibility = Visibility.Visible;
            NewVersionLabel.Visibility = Visibility.Visible;
            NewVersionLabel.Content = "V" + versionInfo.versionname;
        }

        private void OnUpdateDevice(object sender, RoutedEventArgs e)
        {
            Process p = new Process();
            // Paths are built from the current working directory, and the startup language is
            // passed as the only argument.
            p.StartInfo = new ProcessStartInfo() { WorkingDirectory = Directory.GetCurrentDirectory() + "/DevUpdate", FileName = Directory.GetCurrentDirectory() + "/DevUpdate/VALREVIO_UPDATE.exe", Arguments = TheApp.TheConfig.g_StartUpLanguage.ToString() };
            p.Start();
            // Dispose releases the Process object, not the started program.
            p.Dispose();
        }

        private void OnObserverClicked(object sender, RoutedEventArgs e)
        {
            Process p = new Process();
            p.StartInfo = new ProcessStartInfo() { FileName = Directory.GetCurrentDirectory() + "/Demoscene/VALREVIO_PC Self-test tool.exe" };
            p.Start();
            p.Dispose();
        }

        private void OnlanguageChecked(object sender, RoutedEventArgs e)
        {
            if (TheApp.TheConfig.g_bLoadingConfig)
            {
                //代表加载配置的时候不提示
                return;
            }

            // Saves the config and asks for a restart.
            TheApp.TheConfig.SaveConfigFile();
            MelbeTro.Dialogs.QuestinRestartDlg chcekOut = new MelbeTro.Dialogs.QuestinRestartDlg();
            chcekOut.ShowDialog();

        }
        /// <summary>
        /// 切换转向按钮
        /// </summary>
        private void OnTurnBtnChecked(object sender, RoutedEventArgs e)
        {
            ShowSaveTips();
            if (TheApp.TheConfig.g_bLoadingConfig)
            {
                //代表加载配置的时候不提示
                return;
            }

            // IsChecked is bool?, so the comparison with true treats null as unchecked.
            if (CheckTurnMenu.IsChecked == true)
            {
                TheApp.TheConfig.SettingData.TurnButton = ETurnButton.eBtnMenu;
            }
            else if (CheckTurnGrip.IsChecked == true)
            {
                TheApp.TheConfig.SettingData.TurnButton = ETurnButton.eBtnGrip;
            }
            else if (CheckTurnTotch.IsChecked == true)
            {
                TheApp.TheConfig.SettingData.TurnButton = ETurnButton.eBtnTotch;
            }

            TheApp.TheConfig.SaveConfigFile();
        }

        private void OnClosetypeChecked(object sender, RoutedEventArgs e)
        {
            ShowSaveTips();
            if (TheApp.TheConfig.g_bLoadingConfig)
            {
                //代表加载配置的时候不提示
                return;
            }

            if (CheckCloseMinSize.IsChecked == true)
            {
                TheApp.TheConfig.SettingData.AppCloseType = EAppCloseType.eMinSize;
            }
            else if (CheckCloseApp.IsChecked == true)
            {
                TheApp.TheConfig.SettingData.AppCloseType = EAppCloseType.eCloseInstance;
            }

            TheApp.TheConfig.SaveConfigFile();
        }

        /// <summary>
        /// 这个事件用于手动更新逻辑
        /// </summary>
        private void OnUpdateClicked(object sender, RoutedEventArgs e)
        {
            // The button passes false explicitly; callers that omit the argument get the default
            // true.
            OnUpdateClicked(false);
        }

        /// <summary>
        /// 提供可以force更新的参数
        /// </summary>
        public void OnUpdateClicked(bool bForce = true)
        {
            // Does nothing until SetNewVersionDelegate has stored a valid version.
            if (!bVerSionValid || versionInfo == null)
            {
                return;
            }

            // The main window is hidden while the modal update window runs.
            TheApp.TheMainWindow.Hide();
            UpdateWnd dlg = new UpdateWnd();
            dlg.StartDownLoad(versionInfo,bForce);
            dlg.ShowDialog();
        }
        private void OnGoBack(object sender, RoutedEventArgs e)
        {
            TheApp.TheMainWindow.NavicateToMainPage();
        }

        private void OnSoundChecked(object sender, RoutedEventArgs e)
        {
            // Unlike the other handlers this one does not check g_bLoadingConfig, so it also runs
            // when LoadSettingData sets the sound buttons.
            if (CheckSoundOn.IsChecked == true)
            {
                Settings.Default.enableSound = true;
            }
            else
            {
                Settings.Default.enableSound = false;
            }

            // The sound value lives in Settings.Default and is saved through the main page, which
            // may not exist yet.
            if (TheApp.TheMainPage != null)
            {
                TheApp.TheMainPage.SaveConfig();
            }
            ShowSaveTips();
        }
    }
}
