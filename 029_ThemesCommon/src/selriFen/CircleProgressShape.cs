/*
 * Draws a ring-segment progress indicator as a WPF shape, starting at the top and sweeping
 * clockwise. Progress runs from 0 to 100 and maps to 0 to 360 degrees. The figure is rebuilt from
 * Diameter and Progress each time DefiningGeometry is read. Both properties carry AffectsMeasure
 * and AffectsRender, so setting either makes WPF ask for the geometry again.
 * ComputeCartesianCoordinate turns each angle into a point relative to the centre, and
 * DrawGeometry offsets those points into the Diameter-sized box.
 */
namespace selriFen
{
    using System;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Shapes;

    public class CircleProgressShape : Shape
    {
        public static readonly DependencyProperty DiameterProperty =
            DependencyProperty.Register("Diameter", typeof (double), typeof (CircleProgressShape),
                                        new FrameworkPropertyMetadata(0d,
                                                                      FrameworkPropertyMetadataOptions.AffectsMeasure |
                                                                      FrameworkPropertyMetadataOptions.AffectsRender));

        public double Diameter
        {
            get { return (double) GetValue(DiameterProperty); }
            set { SetValue(DiameterProperty, value); }
        }

        public static readonly DependencyProperty ProgressProperty =
            DependencyProperty.Register("Progress", typeof (double), typeof (CircleProgressShape),
                                        new FrameworkPropertyMetadata(0d,
                                                                      FrameworkPropertyMetadataOptions.AffectsMeasure |
                                                                      FrameworkPropertyMetadataOptions.AffectsRender));

        public double Progress
        {
            get
            {
                // Values of 100 or more read as 99.99, which is 359.964 degrees. This keeps the
                // arc's end point from landing on its start point, where the arc would collapse to
                // nothing.
                if (((double) GetValue(ProgressProperty)) >= 100)
                {
                    return 99.99;
                }
                return (double) GetValue(ProgressProperty);
            }
            set { SetValue(ProgressProperty, value); }
        }

        #region Overrides of Shape

        protected override Geometry DefiningGeometry
        {
            get
            {
                StreamGeometry geometry = new StreamGeometry();
                geometry.FillRule = FillRule.EvenOdd;

                using (StreamGeometryContext context = geometry.Open())
                {
                    DrawGeometry(context);
                }

                // Freeze the geometry for better performance.
                geometry.Freeze();

                return geometry;
            }
        }

        #endregion

        /// <summary>
        /// Angle is in degrees, clockwise from the top; subtracting 90 turns screen-space 0 into
        /// the upward direction. Because y grows downward, angle 0 gives (0, -radius) and 90 gives
        /// (radius, 0), both relative to the centre.
        /// </summary>
        private Point ComputeCartesianCoordinate(double angle, double radius)
        {
            // angle = 0 for the upward vertical.

            // Convert to radians.
            double angleRad = (Math.PI/180.0)*(angle - 90);

            double x = radius*Math.Cos(angleRad);
            double y = radius*Math.Sin(angleRad);

            return new Point(x, y);
        }

        private void DrawGeometry(StreamGeometryContext context)
        {
            // Example: Diameter 100 gives innerRadius 40, radius 50 and centre (50,50). Progress
            // 25 then gives angle 90, so endPointInner is (100,50) and endPointOuter is (90,50).
            double innerRadius = 0.4*Diameter;
            double centerX = Diameter/2;
            double centerY = Diameter/2;
            double radius = Diameter/2;
            double angle = Progress*3.6;

            Point center = new Point(centerX, centerY);

            // The *Outer points are placed on the innerRadius circle and the *Inner points on the
            // full-radius circle.
            Point startPointOuter = ComputeCartesianCoordinate(0, innerRadius);
            startPointOuter.Offset(centerX, centerY);

            Point endPointOuter = ComputeCartesianCoordinate(angle, innerRadius);
            endPointOuter.Offset(centerX, centerY);

            Point startPointInner = ComputeCartesianCoordinate(0, radius);
            startPointInner.Offset(centerX, centerY);

            Point endPointInner = ComputeCartesianCoordinate(angle, radius);
            endPointInner.Offset(centerX, centerY);

            // A sweep over 180 degrees needs the large-arc flag: Progress 75 gives 270 degrees and
            // sets it, while Progress 40 gives 144 and leaves it false.
            bool largeArc = angle > 180.0;

            Size outerArcSize = new Size(radius, radius);
            Size innerArcSize = new Size(innerRadius, innerRadius);

            // The closed figure runs out along the top radius, clockwise along the outer circle,
            // in to the inner circle, then counterclockwise back to the start.
            context.BeginFigure(startPointOuter, true /* is filled */, true /* is closed */);

            // Draw the outer arc.
            context.LineTo(startPointInner, true /* is stroked */, true /* is smooth join */);
            context.ArcTo(endPointInner, outerArcSize, 0, largeArc, SweepDirection.Clockwise, true /* is stroked */,
                          true /* is smooth join */);

            // Draw a line to the inner arc.
            context.LineTo(endPointOuter, true /* is stroked */, true /* is smooth join */);

            // Draw the inner arc.
            context.ArcTo(startPointOuter, innerArcSize, 0, largeArc, SweepDirection.Counterclockwise,
                          true /* is stroked */, true /* is smooth join */);
        }
    }
}
