/*
 * Gives a view a new rounded-rectangle GradientDrawable background. The corner radius comes from a
 * dimension resource. Fill color and stroke are applied only when their resource ids are non-zero,
 * so the default value of 0 means that part is left out. Any earlier background is replaced.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;

using static Android.Graphics.Drawables.GradientDrawable;

namespace RENRILIO.UI.Platforms.Droid.Extensions
{
    public static class ViewExtensions
    {
        public static void SetBackgroundDrawable(
            this View view,
            int cornerDimensionId,
            int colorId = default,
            int strokeColorId = default,
            int strokeWidthDimensionId = default
        )
        {
            var drawable = GetRoundedBackground(cornerDimensionId);

            if (colorId != default)
            {
                var color = colorId.GetColor();
                // The Color is cast to its packed ARGB int, which SetColor accepts.
                drawable.SetColor((int)color);
            }

            if (strokeColorId != default)
            {
                var strokeColor = strokeColorId.GetColor();
                // Stroke width is read only when a stroke color is given.
                var strokeWidth = strokeWidthDimensionId.GetIntDimen();
                drawable.SetStroke(strokeWidth, strokeColor);
            }

            view.Background = drawable;
        }

        private static GradientDrawable GetRoundedBackground(int cornerDimensionId)
        {
            var corner = cornerDimensionId.GetFloatDimen();

            var drawable = new GradientDrawable();
            drawable.SetShape(ShapeType.Rectangle);
            drawable.SetCornerRadius(corner);

            return drawable;
        }
    }
}
