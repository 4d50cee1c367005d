// Stand-in for Microsoft.Expression.Drawing's Arc: a ring segment from StartAngle to EndAngle (degrees,
// clockwise from 12 o'clock), ArcThickness thick, in pixels or as a share of the radius.
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using Microsoft.Expression.Media;

namespace Microsoft.Expression.Shapes
{
    public class Arc : Shape
    {
        public static readonly DependencyProperty StartAngleProperty = Register("StartAngle", 0.0);
        public static readonly DependencyProperty EndAngleProperty = Register("EndAngle", 90.0);
        public static readonly DependencyProperty ArcThicknessProperty = Register("ArcThickness", 0.0);
        public static readonly DependencyProperty ArcThicknessUnitProperty = Register("ArcThicknessUnit", UnitType.Pixel);

        static DependencyProperty Register(string name, object defaultValue)
        {
            return DependencyProperty.Register(name, defaultValue.GetType(), typeof(Arc),
                new FrameworkPropertyMetadata(defaultValue, FrameworkPropertyMetadataOptions.AffectsRender));
        }

        public double StartAngle
        {
            get { return (double)GetValue(StartAngleProperty); }
            set { SetValue(StartAngleProperty, value); }
        }

        public double EndAngle
        {
            get { return (double)GetValue(EndAngleProperty); }
            set { SetValue(EndAngleProperty, value); }
        }

        public double ArcThickness
        {
            get { return (double)GetValue(ArcThicknessProperty); }
            set { SetValue(ArcThicknessProperty, value); }
        }

        public UnitType ArcThicknessUnit
        {
            get { return (UnitType)GetValue(ArcThicknessUnitProperty); }
            set { SetValue(ArcThicknessUnitProperty, value); }
        }

        protected override Geometry DefiningGeometry
        {
            get
            {
                double radius = Math.Min(RenderSize.Width, RenderSize.Height) / 2;
                double thickness = ArcThicknessUnit == UnitType.Pixel ? ArcThickness : ArcThickness * radius;
                double inner = Math.Max(0, radius - thickness);
                // A full 360° sweep becomes 359.99 here, leaving a hairline gap, unlike Blend's
                // Arc, which closes the ring.
                double sweep = Math.Min(Math.Abs(EndAngle - StartAngle), 359.99);
                if (radius <= 0 || sweep <= 0)
                {
                    return Geometry.Empty;
                }
                double start = Math.Min(StartAngle, EndAngle);
                double end = start + sweep;
                Point center = new Point(RenderSize.Width / 2, RenderSize.Height / 2);
                bool bLarge = sweep > 180;
                StreamGeometry geometry = new StreamGeometry();
                using (StreamGeometryContext ctx = geometry.Open())
                {
                    ctx.BeginFigure(PointAt(center, radius, start), true, true);
                    ctx.ArcTo(PointAt(center, radius, end), new Size(radius, radius), 0, bLarge, SweepDirection.Clockwise, true, false);
                    ctx.LineTo(PointAt(center, inner, end), true, false);
                    ctx.ArcTo(PointAt(center, inner, start), new Size(inner, inner), 0, bLarge, SweepDirection.Counterclockwise, true, false);
                }
                geometry.Freeze();
                return geometry;
            }
        }

        static Point PointAt(Point center, double radius, double angle)
        {
            double rad = angle * Math.PI / 180;
            return new Point(center.X + radius * Math.Sin(rad), center.Y - radius * Math.Cos(rad));
        }
    }
}
