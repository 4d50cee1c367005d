/*
 * Offers the Gear VR connection choices, wireless and USB: each handler stores the matching course
 * type on the main page and then closes the window that hosts this page, which ends the selection.
 */
using MelbeTro.CoreFiles;
using System.Windows;
using System.Windows.Controls;

namespace MelbeTro.Pages
{
    /// <summary>
    /// GearConTypePage.xaml 的交互逻辑
    /// </summary>
    public partial class GearConTypePage : Page
    {
        public GearConTypePage()
        {
            this.InitializeComponent();

        }

        private void OnConnectWireless(object sender, RoutedEventArgs e)
        {
            TheApp.TheMainPage.SetCourseType(ECoursType.eGearVRWireless);
            var window = Window.GetWindow(this);
            window.Close();

        }
        private void OnConnectUsb(object sender, RoutedEventArgs e)
        {
            TheApp.TheMainPage.SetCourseType(ECoursType.eGearVRUSB);
            var window = Window.GetWindow(this);
            window.Close();
        }

    }
}
