/*
 * Asks the user whether to install an optional new version, showing its description and "V" plus
 * its version name in a topmost window that is kept out of the taskbar, blurred on load and
 * dragged with the left button. Choosing update closes the dialog and hands over to the settings
 * page's OnUpdateClicked(false). Declining stores the version name as IgnoreVersion and saves the
 * config, so SetNewVersion skips this dialog for that same name later.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MelbeTro.CoreFiles;
using MelbeTro.Pages;
using ValrevioWpfCommon;

namespace MelbeTro.Dialogs
{
    public partial class AdviseUpdateDlg : Window
    {
        VersionInfo version = null;
        public AdviseUpdateDlg(VersionInfo versionInfo)
        {
            InitializeComponent();
            version = versionInfo;
            this.VersionInfo.Text = versionInfo.description;
            VersionLabel.Content = "V" + versionInfo.versionname;
            Topmost = true;
            ShowInTaskbar = false;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            NativeInterfaces.EnableBlur(this);
        }

        void OnDragMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }

        void OnUpdateClicked(object sender, RoutedEventArgs e)
        {
            Close();
            // The dialog is closed first so it is gone before OnUpdateClicked hides the main
            // window and opens the modal update window.
            TheApp.TheSettingPage.OnUpdateClicked(false);
        }

        void OnNotUpdate(object sender, RoutedEventArgs e)
        {
            TheApp.TheConfig.SettingData.IgnoreVersion = version.versionname;
            TheApp.TheConfig.SaveConfigFile();

            Close();
        }
    }
}
