/*
 * Declares the data shapes for a release's version details and the response that wraps them, plus
 * a settings page whose help and about buttons open web pages.
 */
using MelbeTro.CoreFiles;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace MelbeTro.Pages
{
    /// <summary>
    /// Holds one release's details as public fields; ForceUpdateDlg reads description for its text
    /// and versionname for its label.
    /// </summary>
    public class VersionInfo
    {
        public string description;
        public string downtime;
        public int flag;
        public string language;
        public string pchelperid;
        public int versioncode;
        public string versionname;
        public int size;
        public int sorts;
        public int status;
        public string updatedinstruction;
        public string uptime;
        public string url;
    }

    /// <summary>
    /// Pairs a response code string with the release details it carries.
    /// </summary>
    public class VersionResponse
    {
        public string responseCode;
        public VersionInfo version;
    }

    public partial class SettingPage : Page
    {
        public SettingPage()
        {
            InitializeComponent();
        }

        void OnLoaded(object sender, RoutedEventArgs e)
        {
        }

        void OnHelpClicked(object sender, RoutedEventArgs e)
        {
            // Hands the page address to Process.Start to open it outside the application.
            System.Diagnostics.Process.Start("https://www.vrhelper.example/support");
        }

        void OnAboutusClicked(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("https://www.vrhelper.example/about-us");
        }
    }
}
