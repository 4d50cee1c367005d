/*
 * Row control for a device list. Its connect and disconnect buttons act through the shared main
 * page, and it reads the row's DeviceItemInfo from the clicked button's DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using MelbeTro.DataMode;
using MelbeTro.CoreFiles;


namespace MelbeTro
{
    /// <summary>
    /// PhoneItemContol.xaml 的交互逻辑
    /// </summary>
    public partial class PhoneItemContol : UserControl
    {
        public PhoneItemContol()
        {
            InitializeComponent();
        }
        private void OnConnectClicked(object sender, RoutedEventArgs e)
        {
            Button mbutton = sender as Button;
            if (mbutton != null)
            {
                // The click is ignored when the sender is not a Button or its context is not a
                // DeviceItemInfo.
                DeviceItemInfo iteminfo = mbutton.DataContext as DeviceItemInfo;
                if (iteminfo != null)
                {
                    TheApp.TheMainPage.ConnectDevice(iteminfo);
                }
            }
        }

        private void OnDisConnectClicked(object sender, RoutedEventArgs e)
        {
            Button mbutton = sender as Button;
            if (mbutton != null)
            {
                DeviceItemInfo iteminfo = mbutton.DataContext as DeviceItemInfo;
                if (iteminfo != null)
                {
                    // The row's item is only checked, not passed on; the main page disconnects
                    // whichever device is current.
                    TheApp.TheMainPage.DisConnectCurrentDev();
                }
            }
        }
    }
}
