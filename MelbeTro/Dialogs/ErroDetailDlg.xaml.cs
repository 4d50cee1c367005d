/*
 * Shows an error text in a borderless, draggable window that enables blur once it has loaded; a
 * caller sets the text through SetErroDetail before showing the window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MelbeTro.CoreFiles;
using ValrevioWpfCommon;

namespace MelbeTro.Dialogs
{
    public partial class ErroDetailDlg : Window
    {
        public ErroDetailDlg()
        {
            InitializeComponent();
        }
        public void SetErroDetail(string strDetail)
        {
            // Replaces any earlier text; call this before ShowDialog so the text is in place when
            // the window appears.
            DetailInfoText.Text = strDetail;
        }
        //----------------------------------------
        private void OnCloseAction(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        //--------------------------------------------
        private void OnDragMoveWnd(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
                this.DragMove();
        }
        //--------------------------------------------
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            NativeInterfaces.EnableBlur(this);
        }
        //----------------------------------
    }
}
