/*
 * Animation that moves and resizes a view from its bounds at construction time toward a target
 * rectangle. On every frame it interpolates width, height, X and Y linearly. Each step replaces
 * the layout parameters with FrameLayout parameters.
 */
using Android.Graphics;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;

namespace Assistant.Droid.Animations
{
    public class ViewBoundsAnimation : Animation
    {
        private readonly View _view;
        private readonly Rect _frame;
        private readonly int _oldWidth;
        private readonly int _oldHeight;
        private readonly float _oldX;
        private readonly float _oldY;

        public ViewBoundsAnimation(View view, Rect frame)
        {
            _view = view;
            _frame = frame;
            _oldWidth = view.Width;
            _oldHeight = view.Height;
            _oldX = view.GetX();
            _oldY = view.GetY();
        }

        protected override void ApplyTransformation(float interpolatedTime, Transformation t)
        {
            // Example: a start width of 100, a target width of 300 and an interpolatedTime of 0.5
            // give 100 + (int)(200 * 0.5) = 200. The int cast drops fractional pixels.
            var width = _oldWidth + (int)((_frame.Width() - _oldWidth) * interpolatedTime);
            var height = _oldHeight + (int)((_frame.Height() - _oldHeight) * interpolatedTime);
            var left = _oldX + (int)((_frame.Left - _oldX) * interpolatedTime);
            var top = _oldY + (int)((_frame.Top - _oldY) * interpolatedTime);

            _view.LayoutParameters = new FrameLayout.LayoutParams(width, height);
            _view.SetX(left);
            _view.SetY(top);
            _view.RequestLayout();
        }

        public override bool WillChangeBounds()
        {
            return true;
        }
    }
}
