/*
 * Four-page help walkthrough shown in a frame. The page list is filled once at construction, and
 * two buttons move an index through it. Each button hides itself at its end of the list and
 * reveals the opposite button; these visibility changes are what keep the index within range.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using MelbeTro.Pages;
namespace MelbeTro
{
    /// <summary>
    /// HelpTipStepsControl.xaml 的交互逻辑
    /// </summary>
    public partial class HelpTipStepsControl : UserControl
    {
        /// <summary>
        /// Starts at 0, so the first help page shows first.
        /// </summary>
        private int m_PageIndex;
        List<Page> m_HelpPages = new List<Page>();
        public HelpTipStepsControl()
        {
            InitializeComponent();
            InitPages();
        }

        public void InitPages()
        {
            m_HelpPages.Add(new HelpPage1());
            m_HelpPages.Add(new HelpPage2());
            m_HelpPages.Add(new HelpPage3());
            m_HelpPages.Add(new HelpPage4());
            HepPageFrame.Content = m_HelpPages[m_PageIndex];
        }

        private void OnPageUpClicked(object sender, RoutedEventArgs e)
        {
            m_PageIndex--;
            // Moving back from the last page always reaches the else branch, which shows the down
            // button that was hidden there.
            if (m_PageIndex == 0)
            {
                PageUpBtn.Visibility = Visibility.Hidden;
            }
            else
            {
                PageDownBtn.Visibility = Visibility.Visible;
            }
            HepPageFrame.Content = m_HelpPages[m_PageIndex];
        }

        private void OnPageDownClicked(object sender, RoutedEventArgs e)
        {
            m_PageIndex++;
            if (m_PageIndex == m_HelpPages.Count - 1)
            {
                PageDownBtn.Visibility = Visibility.Hidden;
            }
            else
            {
                PageUpBtn.Visibility = Visibility.Visible;
            }
            HepPageFrame.Content = m_HelpPages[m_PageIndex];
        }
    }
}
