/*
 * Multiplies an integer by the system display density, so 10 at density 2.0 gives 20; if reading
 * the density throws, the exception goes to ThrowThenHandle and the input comes back unchanged.
 */
using System;
using Android.Content.Res;
using RENRILIO.Extensions;

namespace RENRILIO.UI.Platforms.Droid.Extensions
{
    public static class DimensionExtensions
    {
        public static int ToDp(this int pixels)
        {
            try
            {
                var dp = (int)(pixels * Resources.System!.DisplayMetrics!.Density);
                return dp;
            }
            catch (Exception exception)
            {
                exception.ThrowThenHandle();
                return pixels;
            }
        }
    }
}
