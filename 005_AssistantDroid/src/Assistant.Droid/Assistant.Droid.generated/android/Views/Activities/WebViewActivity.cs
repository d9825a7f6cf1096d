/*
 * Shows a web page inside a WebView with JavaScript and DOM storage turned on. The view model
 * supplies the URL, the title, a URL parameter and the page-loading interactions, which the
 * setters pass to AssistantWebViewClient. The interaction setters use the client created in
 * InitView, so it must exist before bindings assign them. Both the hardware back key and the
 * toolbar back button step back through the web history. CloseViewCommand runs only when there is
 * no page to go back to.
 */
using System;
using System.CodeDom.Compiler;
using System.Linq.Expressions;
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Assistant.Droid.Views.Activities.Abstract;
using Assistant.ViewModel;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.ViewModels;
using RENRILIO.Commands;

namespace Assistant.Droid.Views.Activities
{
    [Activity(Label = "WebViewActivity", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustNothing)]

    public class WebViewActivity : AssistantBaseActivity<WebViewPageViewModel>
    {
        private string _url;
        private ImageButton _backImageButton;
        private TextView _actionBarTitleTextView;
        private AssistantWebViewClient _assistantWebViewClient;
        private WebView _webView;

        private MvxInteraction _pageLoadingInteraction;
        private MvxInteraction _pageLoadedInteraction;

        private ISafeAsyncCommand _closeViewCommand;

        public WebViewActivity() : base(Resource.Layout.activity_web_view)
        {
        }
        /// <summary>
        /// Passes the interaction to the web client. _assistantWebViewClient must already be set by
        /// InitView.
        /// </summary>
        public MvxInteraction PageLoadingInteraction
        {
            get => _pageLoadingInteraction;
            set
            {
                _pageLoadingInteraction = value;
                _assistantWebViewClient.PageLoadingInteraction = _pageLoadingInteraction;
            }
        }
        /// <summary>
        /// Passes the interaction to the web client. _assistantWebViewClient must already be set by
        /// InitView.
        /// </summary>
        public MvxInteraction PageLoadedInteraction
        {
            get => _pageLoadedInteraction;
            set
            {
                _pageLoadedInteraction = value;
                _assistantWebViewClient.PageLoadedInteraction = _pageLoadedInteraction;
            }
        }
        /// <summary>
        /// Each assignment loads the page at once, so setting the same URL again reloads it. Null
        /// or empty values are ignored by LoadUrl.
        /// </summary>
        public string Url
        {
            get => _url;
            set
            {
                _url = value;
                LoadUrl();
            }
        }
        /// <summary>
        /// Assigned by binding to the view model's CloseCommand. It is used once the web history is
        /// exhausted.
        /// </summary>
        public ISafeAsyncCommand CloseViewCommand
        {
            get => _closeViewCommand;
            set
            {
                _closeViewCommand = value;
            }
        }

        protected override void InitView()
        {
            base.InitView();
            _backImageButton = FindViewById<ImageButton>(Resource.Id.btnBack);
            _actionBarTitleTextView = FindViewById<TextView>(Resource.Id.tvTitle);
            _webView = FindViewById<WebView>(Resource.Id.wvContent);
            _webView.Settings.JavaScriptEnabled = true;
            _webView.Settings.DomStorageEnabled = true;
            // Compatibility mode lets the WebView load some HTTP content inside HTTPS pages.
            _webView.Settings.MixedContentMode = MixedContentHandling.CompatibilityMode;
            _assistantWebViewClient = new AssistantWebViewClient();
            _webView.SetWebViewClient(_assistantWebViewClient);
            // This handler is removed in OnDestroy.
            _backImageButton.Click += BackImageButtonOnClick;
        }
        protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxAndroidView<WebViewPageViewModel>, WebViewPageViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            bindingSet
                .Bind(this)
                .For(v => v.CloseViewCommand)
                .To(vm => vm.CloseCommand);

            bindingSet
                .Bind(_actionBarTitleTextView)
                .To(vm => vm.Title);

            bindingSet
                .Bind(this)
                .For(v => v.Url)
                .To(vm => vm.Url);

            bindingSet
               .Bind(this)
               .For(v => v.PageLoadingInteraction)
               .To(vm => vm.PageLoadingInteraction);

            bindingSet
              .Bind(this)
              .For(v => v.PageLoadedInteraction)
              .To(vm => vm.PageLoadedInteraction);

            // The URL parameter is bound directly onto the web client, not onto this activity.
            bindingSet
                .Bind(_assistantWebViewClient)
                .For(v => v.UrlParam)
                .To(vm => vm.UrlParam);
        }

        /// <summary>
        /// The back key is always consumed here and never reaches the base implementation, so the
        /// system never finishes the activity directly.
        /// </summary>
        public override bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.Back)
            {
                DoWebViewNavigation();
                return true;
            }

            return base.OnKeyDown(keyCode, e);
        }
        protected override void OnDestroy()
        {
            // Guards against destruction before InitView has assigned the button.
            if(_backImageButton != null)
            {
                _backImageButton.Click -= BackImageButtonOnClick;
            }
            base.OnDestroy();
        }
        private void LoadUrl()
        {
            if (string.IsNullOrEmpty(Url))
            {
                return;
            }
            _webView.LoadUrl(Url);
        }
        private void BackImageButtonOnClick(object sender, System.EventArgs e)
        {
            DoWebViewNavigation();
        }
        /// <summary>
        /// Goes back one page while history exists. For example, after visiting A and then B, the
        /// first back returns to A and the second runs CloseViewCommand, which is not awaited.
        /// </summary>
        private void DoWebViewNavigation()
        {
            if (_webView.CanGoBack())
            {
                _webView.GoBack();
                return;
            }

            CloseViewCommand.ExecuteAsync();
        }
    }
}
