namespace Assistant.Droid.Extensions
{
    public static class ResourceHelper
    {
        /// <summary>
        /// The scale factor of the fonts (scaled density) of the device screen.
        /// </summary>
        public static float FontDensity => Android.Content.Res.Resources.System!.DisplayMetrics!.ScaledDensity;
    }
}
