/*
 * Keeps a separate window that hosts a WebBrowser laid exactly over a placement element of another
 * window, tracking that element's size, position and visibility. The constructor hooks the
 * target's size changes, and SetParentWnd hooks the owner's moves and visibility. Each of these
 * events recomputes the bounds in OnSizeLocationChanged. The browser itself stays hidden until a
 * page finishes loading.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Navigation;

namespace MelbeTro.Dialogs
{
    public partial class ValrevioBrowserWnd : Window
    {
        private FrameworkElement _placementTarget;
        public WebBrowser theBrowser { get => this.WebContent; }

        public ValrevioBrowserWnd(FrameworkElement placementTarget)
        {
            InitializeComponent();
            this.Visibility = Visibility.Visible;
            this.WebContent.Visibility = Visibility.Hidden;
            this.ShowInTaskbar = false;
            this._placementTarget = placementTarget;
            // register for size and position change events
            this._placementTarget.SizeChanged += (e,s) => OnSizeLocationChanged();

            this.Closed += (e, s) => OnClose();
        }
        //-------------------------------------------------
        public void OnClose()
        {
        }
        //------------------------------------------
        public void SetParentWnd(Window owner)
        {
            owner.LocationChanged += (e, s) => OnSizeLocationChanged();
            // The overlay is shown at once only if the owner is already visible; otherwise the
            // visibility handler shows it later, setting Owner each time.
            if (owner.IsVisible)
            {
                this.Owner = owner;
                this.Show();
            }
            owner.IsVisibleChanged += (e, s) =>
            {
                if (!owner.IsVisible)
                {
                    Hide();
                }
                else
                {
                    this.Owner = owner;
                    try
                    {
                        this.Show();
                    }catch (Exception ){}
                }
            };    
        }
        //---------------------------------------
        public void OnSizeLocationChanged()
        {
            Point p = new Point();
            var window = Window.GetWindow(_placementTarget);
            // Returns without change while the target is not inside any window.
            if (window == null) return;
            // Takes the offset of the target's top-left corner within its window and adds it to
            // the window's screen position. For example, window Left 100, Top 50 and offset (20,
            // 40) put the overlay at 120, 90.
            p = _placementTarget.TransformToAncestor(window).Transform(new Point(0, 0));
            this.Left= window.Left + p.X;
            this.Top = window.Top + p.Y;
            this.Width = _placementTarget.ActualWidth;
            this.Height = _placementTarget.ActualHeight;
        }
        //-------------------------------------
        private void OnLoadCompleted(object sender, NavigationEventArgs e)
        {
            this.Visibility = Visibility.Visible;
            this.WebContent.Visibility = Visibility.Visible;
        }
        //-----------------------------------
    }
}
