/*
 * Welcome dialog whose click handler just closes it; TheApp shows it modally through
 * ShowWellComDlg.
 */
using System.Windows;

namespace MelbeTro.Dialogs
{
    /// <summary>
    /// wellcomeDlg.xaml 的交互逻辑
    /// </summary>
    public partial class wellcomeDlg : Window
    {
        public wellcomeDlg()
        {
            InitializeComponent();
        }

        private void OnGotoValrevioClicked(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
