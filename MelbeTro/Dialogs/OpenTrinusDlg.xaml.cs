/*
 * Lets the user locate an executable, then stores its path in config, starts it through the main
 * page and switches the main window to mini mode before closing. Another button opens a fixed web
 * page in the system's default handler.
 */
using MelbeTro.CoreFiles;
using MelbeTro.Pages;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using ValrevioWpfCommon;

namespace MelbeTro.Dialogs
{
    public partial class OpenTrinusDlg : Window
    {
        /// <summary>
        /// OnOpenSoftwareClicked accepts a selected path only if it contains this text.
        /// </summary>
        private String TrinusExeName = ".exe";
        //-----------------------------
        public OpenTrinusDlg()
        {
            InitializeComponent();
        }
        //------------------------------
        private void OnCloseAction(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        //------------------------------------
        private void OnDragMoveWnd(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
                this.DragMove();
        }
        //---------------------------------
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            NativeInterfaces.EnableBlur(this);
        }
        //---------------------------------
        private void OnDownloadRiftCat(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("https://www.vendor.example/getstarted");
        }
        //------------------------------------------------
        private void OnOpenSoftwareClicked(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
            dlg.Filter = ".exe |*.exe";
            // This is the Windows Forms dialog, so the result is compared with Forms.DialogResult
            // rather than a nullable bool.
            var result = dlg.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                String strFilePath = dlg.FileName;
                if (strFilePath.Contains(TrinusExeName))
                {
                    // The steps run in order: persist the path, launch it, shrink the main window,
                    // then close. Cancelling or picking a non-matching path leaves the dialog
                    // open.
                    TheApp.TheConfig.SetTrinusPath(strFilePath);
                    TheApp.TheMainPage.RunEXE(strFilePath);
                    TheApp.TheMainWindow.ShowMiniMode();
                    this.Close();
                }
            }
        }
    }
}
