/*
 * WebView client that forwards each page-finished event to a callback given at construction, after
 * the base handling has run; a null callback is skipped.
 */
using System;

using Android.Webkit;

namespace Assistant.Droid.Views.Controls
{
    public class AssistantWebViewClient : WebViewClient
    {
        private readonly Action<WebView, string> _onPageFinished;

        public AssistantWebViewClient(Action<WebView, string> onPageFinished)
        {
            _onPageFinished = onPageFinished;
        }

        public override void OnPageFinished(WebView view, string url)
        {
            base.OnPageFinished(view, url);

            _onPageFinished?.Invoke(view, url);
        }
    }
}
