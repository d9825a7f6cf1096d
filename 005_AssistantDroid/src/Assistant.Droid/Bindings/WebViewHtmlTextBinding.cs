/*
 * Binding named WebViewTextHtml that loads a bound string into a WebView as HTML with UTF-8
 * encoding. Values that fail the emptiness check are skipped, so the earlier content stays in
 * place.
 */
using Android.Webkit;
using RENRILIO.Extensions;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;

namespace Assistant.Droid.Bindings
{
    public class WebViewHtmlTextBinding : MvxConvertingTargetBinding<WebView, string>
    {
        public WebViewHtmlTextBinding(WebView target)
            : base(target)
        {
        }

        public static void Register(IMvxTargetBindingFactoryRegistry registry)
        {
            IMvxTargetBinding CreateBinding(WebView webView) => new WebViewHtmlTextBinding(webView);
            var factory = new MvxCustomBindingFactory<WebView>("WebViewTextHtml", CreateBinding);
            registry.RegisterFactory(factory);
        }

        protected override void SetValueImpl(WebView target, string value)
        {
            if (!value.IsNotEmpty())
            {
                return;
            }

            if (Assistant.Extensions.StringExtensions.IsHtml(value))
            {
                // Only strings recognized as HTML get a fixed 100 percent initial scale. Other
                // text loads at the WebView's current scale.
                target?.SetInitialScale(100);
            }

            // Because the base URL is null, relative links in the markup have no base address to
            // resolve against.
            target?.LoadDataWithBaseURL(null, value, "text/html", "utf-8", null);
        }
    }
}
