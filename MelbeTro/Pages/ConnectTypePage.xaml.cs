/*
 * Handles the cardboard connection-type buttons: each handler records a course type on the main
 * page through TheApp.TheMainPage.SetCourseType and then closes whichever window hosts this page.
 * The iPhone USB choice first shows a three-second tip whose text comes from the page resources.
 */
using MelbeTro.CoreFiles;
using MelbeTro.Dialogs;
using System.Windows;
using System.Windows.Controls;

namespace MelbeTro.Pages
{
    /// <summary>
    /// ConnectTypePage.xaml 的交互逻辑
    /// </summary>
    public partial class ConnectTypePage : Page
    {
        public ConnectTypePage()
        {
            this.InitializeComponent();

        }

        private void OnCardboardAdWireless(object sender, RoutedEventArgs e)
        {
            TheApp.TheMainPage.SetCourseType(ECoursType.eCarboardAndroidWireless);
            // Window.GetWindow finds the hosting window at click time, so the page does not need a
            // reference to its dialog.
            var window = Window.GetWindow(this);
            window.Close();

        }
        private void OnCardboardAdUsb(object sender, RoutedEventArgs e)
        {
            TheApp.TheMainPage.SetCourseType(ECoursType.eCarboardAndroidUsb);
            var window = Window.GetWindow(this);
            window.Close();
        }

        private void OnCardboardIOSUsb(object sender, RoutedEventArgs e)
        {
            string strTips = this.FindResource("StrTipsConnectIphone") as string;
            TimerTipsWnd.ShowTips(strTips, 3);
            TheApp.TheMainPage.SetCourseType(ECoursType.eCarboardIphoneUsb);
            var window = Window.GetWindow(this);
            window.Close();
        }


    }
}
