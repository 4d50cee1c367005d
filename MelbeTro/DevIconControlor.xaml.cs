/*
 * Animated battery ring for one device. Setting CurrentEnergy starts a 1.5 s eased sweep of an
 * Arc's end angle and, alongside it, a storyboard that turns an end-marker circle; both aim at an
 * angle scaled from the level. The device type chooses the scale and the gray or colored icon. The
 * marker circles and icon are updated before a rising sweep and again when any sweep completes, so
 * a drop to zero hides them only after the arc has shrunk.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Microsoft.Expression.Shapes;

namespace MelbeTro
{
    /// <summary>
    /// DevIconControlor.xaml 的交互逻辑
    /// </summary>
    public partial class DevIconControlor : UserControl
    {
        /// <summary>
        /// Set this before CurrentEnergy changes, because it selects both the angle scale and the
        /// icon image.
        /// </summary>
        public OBTAVEX.EValrevioDeviceType Devicetype { get; set; }

        private int _CurrentEnergy;
        DoubleAnimation valueAnim;
        DoubleAnimation EndCircleAnim;
        Storyboard EndCircleStory;

        public int CurrentEnergy {
            get { return _CurrentEnergy; }
            set { 
                // Equal values return early, so sending the same level again starts no animation.
                if (_CurrentEnergy == value)
                    return;
                _CurrentEnergy = value;
                SetEnergyAnimation(_CurrentEnergy);
            } 
        }

        public DevIconControlor()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the control's XAML resources exist when
            // FindResource looks up the storyboard.
            InitAnimation();
            // Assigns the field rather than the property, so construction starts no animation.
            _CurrentEnergy = 0;
        }

        private void InitAnimation()
        {
            valueAnim = new DoubleAnimation();
            this.valueAnim.Duration = new TimeSpan(0, 0, 0, 1, 500);
            this.valueAnim.EasingFunction = new QuinticEase();
            valueAnim.Completed += OnAnimationFinished;

            EndCircleStory = this.FindResource("EndCircelStory") as Storyboard;
            // The storyboard's first child must be a DoubleAnimation; its To is overwritten on
            // every level change.
            EndCircleAnim = EndCircleStory.Children[0] as DoubleAnimation;
        }

        private void SetEnergyAnimation(int level)
        {
            // A positive level shows the circles and colored icon before the sweep; a zero level
            // waits for OnAnimationFinished.
            if(level > 0)
                UpdateShowCircle();

            double endangle = 0;
            switch (Devicetype)
            {
                case OBTAVEX.EValrevioDeviceType.eHmd:
                case OBTAVEX.EValrevioDeviceType.eBaseStation:
                    // HMD and base station levels span 8 steps of 355 degrees, so level 4 gives
                    // 355*4/8 = 177.5.
                    endangle = (355.0 * level)/8;
                    break;

                case OBTAVEX.EValrevioDeviceType.eLeftController:
                case OBTAVEX.EValrevioDeviceType.eRightController:
                    // Controllers span 14 steps, so level 7 gives 355*7/14 = 177.5; any other
                    // device type keeps 0.
                    endangle = (355.0 * level)/14;
                    break;
            }
            // For level 4 on an HMD, the arc ends at 87.5 and the marker turns to -2.5.
            var circleangle = endangle - 90;
            var endcircleangle = endangle - 180;
                        
            this.valueAnim.To = circleangle;
            this.EndCircleAnim.To = endcircleangle;
            
            try
            {
                // Both animations start back to back so the marker and the arc move together;
                // neither sets From, so a new level continues from the current animated values.
                EndCircleStory.Begin();
                arcBaterry.BeginAnimation(Arc.EndAngleProperty, this.valueAnim);
            }
            catch(Exception a)
            {
                System.Console.WriteLine(a.ToString());
            }
            
            
        }

        private void OnAnimationFinished(object sender, EventArgs e)
        {
            UpdateShowCircle();
        }

        private void UpdateShowCircle()
        {
            if (_CurrentEnergy == 0)
            {
                startCircle.Visibility = Visibility.Hidden;
                EndCircle.Visibility = Visibility.Hidden;
                SetEnergyImg(false);
            }
            else
            {
                startCircle.Visibility = Visibility.Visible;
                EndCircle.Visibility = Visibility.Visible;
                SetEnergyImg(true);
            }
        }
        
        private void SetEnergyImg(bool bHasEnergy)
        {
            string strValue = "";
            if (!bHasEnergy)
            {
                switch (Devicetype)
                {
                    case OBTAVEX.EValrevioDeviceType.eHmd:
                        strValue = "DevHMDGray.png";
                        break;

                    case OBTAVEX.EValrevioDeviceType.eLeftController:
                    case OBTAVEX.EValrevioDeviceType.eRightController:
                        strValue = "DevControllorGray.png";
                        break;

                    case OBTAVEX.EValrevioDeviceType.eBaseStation:
                        strValue = "DevBaseStationGray.png";
                        break;
                }
            }
            else
            {
                switch (Devicetype)
                {
                    case OBTAVEX.EValrevioDeviceType.eHmd:
                        strValue = "DevHMD.png";
                        break;

                    case OBTAVEX.EValrevioDeviceType.eLeftController:
                    case OBTAVEX.EValrevioDeviceType.eRightController:
                        strValue = "DevControllor.png";
                        break;

                    case OBTAVEX.EValrevioDeviceType.eBaseStation:
                        strValue = "DevBaseStation.png";
                        break;
                }
            }
            // Loads the image from the Assets folder inside the application assembly through a
            // pack URI and assigns it to Foreground as a brush.
            ImageBrush imgBgColor = new ImageBrush(new BitmapImage(new Uri(@"pack://application:,,,/Assets/" + strValue, UriKind.Absolute)));
            this.Foreground = imgBgColor;
        }
    }
}
