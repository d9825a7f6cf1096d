/*
 * Resolves color and dimension resource ids against the application context's resources. Colors
 * are read without a theme. Dimensions come from GetDimension as pixel floats, and the int form
 * truncates the fraction, so 12.7 becomes 12.
 */
using Android.App;
using Android.Graphics;
using AndroidX.Core.Content.Resources;

namespace RENRILIO.UI.Platforms.Droid.Extensions
{
    public static class IntExtensions
    {
        public static Color GetColor(this int colorId)
        {
            var colorResource = ResourcesCompat.GetColor(Android.App.Application.Context.Resources!, colorId, null);
            var color = new Color(colorResource);

            return color;
        }

        public static int GetIntDimen(this int dimenId)
        {
            var floatDimen = GetDimen(dimenId);
            var intDimen = (int)floatDimen;
            return intDimen;
        }

        public static float GetFloatDimen(this int dimenId)
        {
            var floatDimen = GetDimen(dimenId);
            return floatDimen;
        }

        private static float GetDimen(int dimenId)
        {
            return Android.App.Application.Context.Resources!.GetDimension(dimenId);
        }
    }
}
