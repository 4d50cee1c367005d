/*
 * Lets the user either open a download web page in the default browser or pick an executable with
 * a WinForms file picker. A picked path that contains ".exe" is saved with
 * TheConfig.SetRiftCatPath and run with TheMainPage.RunEXE. The main window then switches to mini
 * mode and this dialog closes. Cancelling the picker, or picking a path without ".exe", leaves the
 * dialog open.
 */
using System.Windows;
using System.Windows.Input;
using MelbeTro.CoreFiles;
using System.Windows.Forms;
using System.Diagnostics;
using ValrevioWpfCommon;

namespace MelbeTro.Dialogs
{
    /// <summary>
    /// OpenRiftCatDlg.xaml 的交互逻辑
    /// </summary>
    public partial class OpenRiftCatDlg : Window
    {
        private string RiftCatExeName = ".exe";
        public OpenRiftCatDlg()
        {
            InitializeComponent();
        }

        private void OnCloseAction(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void OnDragMoveWnd(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            NativeInterfaces.EnableBlur(this);
        }

        private void OnDownloadRiftCat(object sender, RoutedEventArgs e)
        {
            Process.Start("https://www.vrdevice.example/getstarted");
        }

        private void OnOpenSoftwareClicked(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = ".exe |*.exe";
            // The WinForms dialog returns System.Windows.Forms.DialogResult rather than a WPF
            // bool?, which is why the comparison is fully qualified.
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string path = openFileDialog.FileName;
                // A substring test: any path with ".exe" anywhere in it passes, e.g.
                // "C:\tools\app.exe".
                if (path.Contains(RiftCatExeName))
                {
                    TheApp.TheConfig.SetRiftCatPath(path);
                    TheApp.TheMainPage.RunEXE(path);
                    TheApp.TheMainWindow.ShowMiniMode();
                    Close();
                }
            }
        }
    }
}
