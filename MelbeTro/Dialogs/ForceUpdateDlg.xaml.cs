/*
 * Shows a topmost dialog, hidden from the taskbar, that presents a required update's version name
 * and description and lets the user either start the update or quit the application. The update
 * button closes this dialog and then calls the settings page's update routine with true. The other
 * button shuts the whole application down through the main window.
 */
using MelbeTro.CoreFiles;
using MelbeTro.Pages;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ValrevioWpfCommon;

namespace MelbeTro.Dialogs
{
    /// <summary>
    /// ForceUpdateDlg.xaml 的交互逻辑
    /// </summary>
    public partial class ForceUpdateDlg : Window
    {
        VersionInfo version;

        public ForceUpdateDlg(VersionInfo versionInfo)
        {
            InitializeComponent();

            version = versionInfo;
            // Inside this class, VersionInfo resolves to a named element of the window, which
            // hides the VersionInfo type of the same name.
            VersionInfo.Text = versionInfo.description;
            // A versionname of 1.2.0, for example, is shown as V1.2.0.
            VersionLabel.Content = "V" + versionInfo.versionname;
            this.Topmost = true;
            this.ShowInTaskbar = false;
        }

        void OnUpdateClicked(object sender, RoutedEventArgs e)
        {
            Close();
            TheApp.TheSettingPage.OnUpdateClicked(true);
        }

        void OnCloseApplication(object sender, RoutedEventArgs e)
        {
            TheApp.TheMainWindow.CloseTheApp();
        }

        void OnLoaded(object sender, RoutedEventArgs e)
        {
            NativeInterfaces.EnableBlur(this);
        }

        void OnDragMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
                DragMove();
        }
    }
}
