/*
 * Builds a message row in code, with no XAML: a check box on the left, a red unread dot on the
 * right, and title, description and time stacked in the remaining space. SetMsgData fills the
 * texts from a ValrevioMsgDetail and keeps the message id in msgId. ShowCheck shows or hides the
 * check box for delete mode, and HideTheReadMark shows or hides the dot.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;
using MelbeTro.CoreFiles;

namespace MelbeTro.ControlElement
{
    /// <summary>
    /// One message in MessagePage's list: its own ListBoxItem, with a check box for delete mode and an
    /// unread mark.
    /// </summary>
    public class MsgControl : ListBoxItem
    {
        public string msgId = "";

        /// <summary>
        /// Hit testing is off, so clicks reach the ListBoxItem itself; the box only mirrors
        /// selection through the binding in the constructor.
        /// </summary>
        readonly CheckBox m_CheckBox = new CheckBox { Visibility = Visibility.Collapsed, IsHitTestVisible = false, VerticalAlignment = VerticalAlignment.Center };
        readonly Ellipse m_ReadMark = new Ellipse { Width = 8, Height = 8, Fill = Brushes.Red, VerticalAlignment = VerticalAlignment.Top };
        readonly TextBlock m_Title = new TextBlock { FontWeight = FontWeights.Bold };
        readonly TextBlock m_Descs = new TextBlock { TextWrapping = TextWrapping.Wrap };
        readonly TextBlock m_Time = new TextBlock { Foreground = Brushes.Gray };

        public MsgControl()
        {
            // Binds the box to this item's own IsSelected, so selecting the row in the ListBox
            // ticks it.
            m_CheckBox.SetBinding(ToggleButton.IsCheckedProperty, new Binding("IsSelected") { Source = this });
            StackPanel text = new StackPanel { Margin = new Thickness(6, 0, 6, 0) };
            text.Children.Add(m_Title);
            text.Children.Add(m_Descs);
            text.Children.Add(m_Time);
            DockPanel panel = new DockPanel();
            // DockPanel fills its last child with the space that is left, so the two docked marks
            // must be added before the text panel.
            DockPanel.SetDock(m_CheckBox, Dock.Left);
            DockPanel.SetDock(m_ReadMark, Dock.Right);
            panel.Children.Add(m_CheckBox);
            panel.Children.Add(m_ReadMark);
            panel.Children.Add(text);
            Content = panel;
        }

        public void SetMsgData(ValrevioMsgDetail msg)
        {
            msgId = msg.MessageID;
            m_Title.Text = msg.Title;
            m_Descs.Text = msg.Descs;
            m_Time.Text = msg.MsgTime;
            // bRead true hides the dot, and false shows it.
            HideTheReadMark(msg.bRead);
        }

        public void ShowCheck(bool bShow)
        {
            m_CheckBox.Visibility = bShow ? Visibility.Visible : Visibility.Collapsed;
        }

        public void HideTheReadMark(bool bHide)
        {
            // Hidden rather than Collapsed keeps the dot's 8-pixel space, so the text does not
            // shift when a message is marked read.
            m_ReadMark.Visibility = bHide ? Visibility.Hidden : Visibility.Visible;
        }
    }
}
