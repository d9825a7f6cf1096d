using Android.Views;
using Android.Widget;

namespace RENRILIO.UI.Platforms.Droid.Bindings.Extensions
{
    /// <summary>
    /// These only return target names for fluent bindings. Each string must equal the name passed
    /// to the matching binding's Register, or the binding will not resolve.
    /// </summary>
    public static class RenrilioDroidPropertyBindingExtensions
    {
        /// <summary>
        /// Custom binding for Xamarin Droid TargetView, represented by <see cref="BackgroundResourceBinding"/>.
        /// Can be used for any view, because <see cref="View.SetBackgroundResource(int)"/> defined in the 
        /// base <see cref="View"/> class
        /// </summary>
        public static string BindBackgroundResource(this View view)
        {
            return "BackgroundResource";
        }

        /// <summary>
        /// Custom binding for Xamarin Droid TargetView, represented by <see cref="TextColorBinding"/>
        /// </summary>
        public static string BindTextColor(this TextView textView)
        {
            return "TextColor";
        }

        /// <summary>
        /// Custom binding for Xamarin Droid TargetView, represented by <see cref="TextHtmlBinding"/>
        /// </summary>
        public static string BindTextHtml(this TextView textView)
        {
            return "TextHtml";
        }

        /// <summary>
        /// Custom binding for Xamarin Droid TargetView, represented by <see cref="ImageSourceBinding"/>
        /// </summary>
        public static string BindImageSource(this ImageView imageView)
        {
            return "ImageSource";
        }
    }
}
