/*
 * Code-behind for the browser window that TheApp creates at startup and keeps alive. Closing only
 * hides the window, so NavigateTo can reuse it. NavigateTo loads the URL and binds the title label
 * to a resource key, so the title follows the merged language dictionary. Dragging with the left
 * button moves the window, a double left click toggles maximized, and a handler minimizes it.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace MelbeTro.Dialogs
{
    /// <summary>
    /// ValrevioWebBrowser.xaml 的交互逻辑
    /// </summary>
    public partial class ValrevioWebBrowser

    {
        public ValrevioWebBrowser()
        {
            InitializeComponent();
        }

        private void OnBrowserLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            this.BorderThickness = new System.Windows.Thickness(0);
        }
        private void OnDragMoveWnd(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }

        private void OnCloseAction(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Hide();
        }
        public void NavigateTo(string url,string strTitalProp)
        {
            // A URL whose text lacks http is ignored, title included; one that contains it must
            // still parse as absolute, or the Uri constructor throws.
            if(url.Contains("http"))
            {
                _webBrowser.Navigate(new Uri(url,UriKind.Absolute));
                titalLable.SetResourceReference(ContentProperty, strTitalProp);
            }
        }

        private void OnMouseLeftDown(object sender, MouseButtonEventArgs e)
        {
            // A double click toggles between Maximized and Normal; a window in any other state
            // becomes Maximized.
            if(e.ClickCount==2)
            {
                if(this.WindowState==System.Windows.WindowState.Maximized)
                {
                    this.WindowState = System.Windows.WindowState.Normal;
                    return;
                }
                else
                {
                    this.WindowState = System.Windows.WindowState.Maximized;
                    return;
                }
            }
        }

        private void OnMinSizeClicked(object sender, System.Windows.RoutedEventArgs e)
        {
            WindowState = System.Windows.WindowState.Minimized;
        }
    }
}
