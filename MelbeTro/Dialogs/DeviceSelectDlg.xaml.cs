/*
 * Hosts a frame that switches between device-selection pages and keeps the window title label in
 * step with the page shown. Each public navigate method sets the label from a string resource and
 * loads one page by relative URI. A page can call showTurnBackBtn to expose the back button.
 * Pressing that button returns to the HMD selection page and hides the button again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MelbeTro.CoreFiles;
using MelbeTro.Pages;
using ValrevioWpfCommon;

namespace MelbeTro.Dialogs
{
    public partial class DeviceSelectDlg : Window
    {
        public DeviceSelectDlg()
        {
            InitializeComponent();
            // The back button starts hidden, and only showTurnBackBtn makes it visible.
            this.GoBackBtn.Visibility = Visibility.Hidden;
        }
        //--------------------------------------------
        public void navigateToConTypePage()
        {
            // SetResourceReference looks the key up dynamically, so the label follows later
            // changes to that resource.
            this.WindowNameLabel.SetResourceReference(ContentProperty, "StrDevSelectConnectType");
            this.MainPageContainer.Navigate(new Uri("Pages/ConnectTypePage.xaml", UriKind.Relative));
        }
        //--------------------------------------------------
        public void navigateToGearConTypePage()
        {
            this.WindowNameLabel.SetResourceReference(ContentProperty, "StrDevSelectConnectType");
            this.MainPageContainer.Navigate(new Uri("Pages/GearConTypePage.xaml", UriKind.Relative));
        }
        //---------------------------------------------
        public void navigateToDevTypePage()
        {
            this.WindowNameLabel.SetResourceReference(ContentProperty, "StrDevSelectHmd");
            this.MainPageContainer.Navigate(new Uri("Pages/HmdSelectPage.xaml", UriKind.Relative));
        }
        //------------------------------------------------
        private void OnCloseAction(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        //-------------------------------------------------
        private void OnDragMove(object sender, MouseEventArgs e)
        {
            // DragMove must only run while the left button is down, so this check stops mouse-move
            // events without a press from calling it.
            if (e.LeftButton == MouseButtonState.Pressed)
                this.DragMove();
        }
        //---------------------------------------------
        public void showTurnBackBtn()
        {
            this.GoBackBtn.Visibility = Visibility.Visible;
        }
        //---------------------------------------------
        private void DialogLoaded(object sender, RoutedEventArgs e)
        {
            NativeInterfaces.EnableBlur(this);
        }
        //------------------------------------------
        private void GoBackClicked(object sender, RoutedEventArgs e)
        {
            this.navigateToDevTypePage();
            // The button is hidden after navigating, so it reappears only when a page calls
            // showTurnBackBtn again.
            this.GoBackBtn.Visibility = Visibility.Hidden;
        }
    }
}
