/*
 * Draws only the four rounded corners of a rectangle that spans the whole canvas, like a scan
 * frame, using the grass colour resource. Each corner is an L made of two straight strokes joined
 * by a quarter arc. All four corners are collected into one path and stroked once. Corner length
 * and radius are read from dimension resources once for the class.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using RENRILIO.UI.Platforms.Droid.Extensions;

namespace Assistant.Droid.Views.Controls.Scan
{
    [Register("Assistant.CaptureBorderView")]
    public class CaptureBorderView : View
    {
        /// <summary>
        /// Length of each corner arm, measured from the edge. It must exceed RectCornerRadius for
        /// the straight parts to have any length.
        /// </summary>
        private static readonly int RectCornerSize = Resource.Dimension.rect_corner_size.GetIntDimen();
        private static readonly int RectCornerRadius = Resource.Dimension.rect_corner_radius.GetIntDimen();

        private bool _isActivated;

        protected CaptureBorderView(IntPtr handle, JniHandleOwnership transfer)
            : base(handle, transfer) { }

        public CaptureBorderView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
            : base(context, attrs, defStyleAttr, defStyleRes) { }

        public CaptureBorderView(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr) { }

        public CaptureBorderView(Context context, IAttributeSet attrs)
            : base(context, attrs) { }

        public CaptureBorderView(Context context)
            : base(context) { }


        public override void Draw(Canvas canvas)
        {
            base.Draw(canvas);

            // The bottom-right extents come from the canvas size, not the view's measured size.
            int rightCornerX = canvas.Width;
            int rightCornerY = canvas.Height;

            Paint paint = new() { Color = Resources.GetColor(Resource.Color.color_grass) };
            paint.SetStyle(Paint.Style.Stroke);
            paint.StrokeWidth = Resource.Dimension.border_stroke_small.GetIntDimen();
            paint.AntiAlias = true;

            // Left-up corner
            using Android.Graphics.Path leftUpCornerPath = new();
            // For example, with size 40 and radius 10: start at (0,40), go up to (0,10), then arc
            // inside (0,0)-(20,20) from 180° sweeping 90° clockwise to (10,0), then draw to
            // (40,0). ArcTo joins the arc to the current point, which already sits on the arc's
            // start.
            leftUpCornerPath.MoveTo(0, RectCornerSize);
            leftUpCornerPath.LineTo(0, RectCornerRadius);
            RectF leftUpCornerRect = new(0, 0, RectCornerRadius * 2, RectCornerRadius * 2);
            leftUpCornerPath.ArcTo(leftUpCornerRect, 180, 90);
            // This lands on the arc's end point, so it only starts a new contour and the drawing
            // is unchanged.
            leftUpCornerPath.MoveTo(RectCornerRadius, 0);
            leftUpCornerPath.LineTo(RectCornerSize, 0);

            // Right-up corner
            leftUpCornerPath.MoveTo(rightCornerX - RectCornerSize, 0);
            leftUpCornerPath.LineTo(rightCornerX - RectCornerRadius, 0);
            // Same pattern mirrored: the arc box hugs the right edge and sweeps from 270° to 0°.
            RectF rightUpCornerRect = new(rightCornerX - RectCornerRadius * 2, 0, rightCornerX, RectCornerRadius * 2);
            leftUpCornerPath.ArcTo(rightUpCornerRect, 270, 90);
            leftUpCornerPath.MoveTo(rightCornerX, RectCornerRadius);
            leftUpCornerPath.LineTo(rightCornerX, RectCornerSize);

            // Right-down corner
            leftUpCornerPath.MoveTo(rightCornerX, rightCornerY - RectCornerSize);
            leftUpCornerPath.LineTo(rightCornerX, rightCornerY - RectCornerRadius);
            RectF rightDownCornerRect = new(rightCornerX - RectCornerRadius * 2, rightCornerY - RectCornerRadius * 2, rightCornerX, rightCornerY);
            // Sweeps from the right side at 0° to the bottom at 90°.
            leftUpCornerPath.ArcTo(rightDownCornerRect, 0, 90);
            leftUpCornerPath.MoveTo(rightCornerX - RectCornerRadius, rightCornerY);
            leftUpCornerPath.LineTo(rightCornerX - RectCornerSize, rightCornerY);

            // Left-down corner
            leftUpCornerPath.MoveTo(RectCornerSize, rightCornerY);
            leftUpCornerPath.LineTo(RectCornerRadius, rightCornerY);
            RectF leftDownCornerRect = new(0, rightCornerY - RectCornerRadius * 2, RectCornerRadius * 2, rightCornerY);
            // Sweeps from the bottom at 90° to the left side at 180°.
            leftUpCornerPath.ArcTo(leftDownCornerRect, 90, 90);
            leftUpCornerPath.MoveTo(0, rightCornerY - RectCornerRadius);
            leftUpCornerPath.LineTo(0, rightCornerY - RectCornerSize);

            canvas.DrawPath(leftUpCornerPath, paint);
        }
    }
}
