/*
 * Hooks into an Android WebView to report when pages start and finish loading, through MvvmCross
 * interactions, and to decide which navigations go ahead. Every link the page follows passes
 * through ProcessUrl. It lets web URLs load, and re-issues them with UrlParam appended when the
 * parameter is missing. It swaps intent links for their browser fallback URL and blocks any other
 * scheme.
 */
using Android.Content;
using Android.Graphics;
using Android.Webkit;
using MvvmCross.ViewModels;
using Assistant.Extensions;

namespace Assistant.Droid.Views.Activities
{
    public class AssistantWebViewClient : WebViewClient
    {
        private MvxInteraction _pageLoadingInteraction;
        private MvxInteraction _pageLoadedInteraction;
        public MvxInteraction PageLoadingInteraction
        {
            get { return _pageLoadingInteraction; }
            set { _pageLoadingInteraction = value; }
        }
        
        public MvxInteraction PageLoadedInteraction
        {
            get { return _pageLoadedInteraction; }
            set { _pageLoadedInteraction = value; }
        }
        
        public string UrlParam { get; set; }

        /// <summary>
        /// Returning true tells the WebView the navigation was handled here, so it does not load
        /// the URL itself; returning false lets it load normally.
        /// </summary>
        public override bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            return ProcessUrl(view, url);
        }
        
        public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
        {
            var url = request?.Url?.ToString();
            return ProcessUrl(view, url);
        }
        
        public override void OnPageStarted(WebView view, string url, Bitmap favicon)
        {
            base.OnPageStarted(view, url, favicon);
            PageLoadingInteraction?.Raise();
        }
        
        public override void OnPageFinished(WebView view, string url)
        {
            base.OnPageFinished(view, url);
            PageLoadedInteraction?.Raise();
        }
        
        private bool ProcessUrl(WebView webView, string url)
        {
            // For web links, when UrlParam is set and absent from the URL, the load is cancelled
            // and restarted with the parameter added. A URL that already contains it returns false
            // and loads as is, so it is not rewritten again.
            if (!string.IsNullOrEmpty(url) && url.StartsWith("http") || url.StartsWith("https"))
            {
                if (!string.IsNullOrEmpty(UrlParam) && !url.Contains(UrlParam))
                {
                    webView.LoadUrl(url.AppendUrlParam(UrlParam));
                    return true;
                }

                return false;
            }

            if (url.StartsWith("intent"))
            {
                try
                {
                    // Intent links carry extras. If the browser_fallback_url extra is present, it
                    // is loaded in this WebView and the navigation counts as handled.
                    var fallbackUrl = Intent.ParseUri(url, IntentUriType.Scheme)?.GetStringExtra("browser_fallback_url");
                    if (fallbackUrl != null)
                    {
                        webView?.LoadUrl(fallbackUrl);
                        return true;
                    }
                }
                catch (Java.Net.URISyntaxException)
                {
                }
                return false;
            }
            
            return true;
        }
    }
}
