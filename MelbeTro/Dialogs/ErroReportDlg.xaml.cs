/*
 * Builds an error record, shows its ID, and on confirmation stores the record with the user's note
 * in the app config. InitDlgErroInfo must run first to fill the record. The detail button opens
 * ErroDetailDlg with the stored detail. The confirm button saves only when the send box is
 * checked.
 */
using MelbeTro.CoreFiles;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ValrevioWpfCommon;

namespace MelbeTro.Dialogs
{
    /// <summary>
    /// Marked serializable; an instance is placed in TheConfig.SettingData when the user agrees to
    /// send.
    /// </summary>
    [Serializable]
    public class ErroInfo
    {
        public String MacAddr;
        public String ErroID;
        public String StrSystemInfo;
        public String UserSendContent;
        public String ErroDetails;
    }
    public partial class ErroReportDlg : Window
    {
        private ErroInfo theErrorInfo = new ErroInfo();
        //----------------------------
        public ErroReportDlg()
        {
            InitializeComponent();
        }
        //-----------------------------
        public void InitDlgErroInfo(String errorDetail)
        {
            theErrorInfo.ErroDetails = errorDetail;
            theErrorInfo.MacAddr = CommonFun.GetMacAddr();
            // The system field is a fixed literal and is not read from the running machine.
            theErrorInfo.StrSystemInfo = "Win10";
            String strTime = DateTime.Now.ToString("#yyyyMMdd#HHmmss");
            // The ID joins the GetMacAddr value with the local time, so two reports from one
            // machine differ only in the time stamp, which goes down to the second.
            theErrorInfo.ErroID = theErrorInfo.MacAddr + strTime;
            LabelErrorID.Content = theErrorInfo.ErroID;
        }
        //-----------------------------------
        private void OnCloseAction(object sender, RoutedEventArgs e)
        {
            this.Close();
            // Closing here also reshows the main window; the confirm path closes without doing so.
            TheApp.TheMainWindow.ShowMainWindow();
        }
        //--------------------------------------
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
        //--------------------------------
        private void OnShowDetailBtn(object sender, RoutedEventArgs e)
        {
            ErroDetailDlg dlg = new ErroDetailDlg();
            dlg.SetErroDetail(theErrorInfo.ErroDetails);
            dlg.ShowDialog();
        }
        //-------------------------------
        private void OnConfirmClicked(object sender, RoutedEventArgs e)
        {
            if (SendRepCheckBtn.IsChecked.Value)
            {
                theErrorInfo.UserSendContent = UserUploadInfo.Text;
                TheApp.TheConfig.SettingData.theErrorInfo = theErrorInfo;
                TheApp.TheConfig.SaveConfigFile();
            }
            this.Close();
        }
    }
}
