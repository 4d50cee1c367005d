/*
 * Asks the user whether to restart. Restart now calls the main window's restart routine and then
 * closes the dialog, while declining only closes it. Blur is turned on when the window loads, and
 * dragging with the left button held moves the window.
 */
using MelbeTro.CoreFiles;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ValrevioWpfCommon;

namespace MelbeTro.Dialogs
{
    /// <summary>
    /// QuestinRestartDlg.xaml 的交互逻辑
    /// </summary>
    public partial class QuestinRestartDlg : Window
    {
        public QuestinRestartDlg()
        {
            InitializeComponent();
        }

        void OnLoaded(object sender, RoutedEventArgs e)
        {
            NativeInterfaces.EnableBlur(this);
        }

        void OnDragMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
                DragMove();
        }

        void OnRestartNow(object sender, RoutedEventArgs e)
        {
            TheApp.TheMainWindow.RestartApp();
            Close();
        }

        void OnNotRestart(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
