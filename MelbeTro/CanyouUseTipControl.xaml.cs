/*
 * Tip control whose purchase button opens a fixed store web page through Process.Start, which
 * hands the address to the system's default handler.
 */
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
namespace MelbeTro
{
    /// <summary>
    /// CanyouUseTipControl.xaml 的交互逻辑
    /// </summary>
    public partial class CanyouUseTipControl : UserControl
    {
        public CanyouUseTipControl()
        {
            InitializeComponent();
        }
        private void OnBuyValrevioClicked(object sender, RoutedEventArgs e)
        {
            Process.Start("https://store.example/item.htm?id=1001");
        }
    }
}
