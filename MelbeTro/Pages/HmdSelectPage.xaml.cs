/*
 * Runs the first step of headset selection. The cardboard and Gear VR buttons stay in the hosting
 * window, which must be a DeviceSelectDlg, and ask it to show the next connection-type page and
 * its back button. The PSVR and other-headset buttons end the choice at once by setting the course
 * type on the main page and closing the window; the other-headset button shows a three-second tip
 * first.
 */
using MelbeTro.CoreFiles;
using MelbeTro.Dialogs;
using System.Windows;
using System.Windows.Controls;

namespace MelbeTro.Pages
{
    /// <summary>
    /// HmdSelectPage.xaml 的交互逻辑
    /// </summary>
    public partial class HmdSelectPage : Page
    {
        public HmdSelectPage()
        {
            this.InitializeComponent();
        }

        private void CarbordTypeBtnClicked(object sender, RoutedEventArgs e)
        {
            var deviceSelect = Window.GetWindow(this) as DeviceSelectDlg;

            deviceSelect.navigateToConTypePage();
            // The back button is shown only after navigating, because the second page is the only
            // one the user can step back from.
            deviceSelect.showTurnBackBtn();
        }
        private void OnGearVRHMD(object sender, RoutedEventArgs e)
        {
            var deviceSelect = Window.GetWindow(this) as DeviceSelectDlg;

            deviceSelect.navigateToGearConTypePage();
            deviceSelect.showTurnBackBtn();


        }
        private void OnOtherHmd(object sender, RoutedEventArgs e)
        {
            string strTips = this.FindResource("StrTipsStartOther") as string;
            TimerTipsWnd.ShowTips(strTips, 3);
            TheApp.TheMainPage.SetCourseType(ECoursType.eOthers);
            var window = Window.GetWindow(this);
            window.Close();
        }
        private void OnPSVRHMD(object sender, RoutedEventArgs e)
        {
            TheApp.TheMainPage.SetCourseType(ECoursType.eSonyPsVR);
            var window = Window.GetWindow(this);
            window.Close();
        }
    }
}
