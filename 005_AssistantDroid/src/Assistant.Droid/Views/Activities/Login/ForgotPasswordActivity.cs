/*
 * Drives a two-step password recovery screen. The user first types a phone number; once the view
 * model reports it is waiting for an SMS, an SMS-code field takes the place of the phone field.
 * InitView finds the views and builds two text styles, and CreateBindings ties them, and the
 * activity's own IsAwaitingSms property, to the view model. That property's setter swaps the
 * visible input field, and the keyboard callback hides the image block while the keyboard is up.
 * The styles are captured as converter parameters when the bindings are made, so InitView has to
 * run before CreateBindings.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using Assistant.Droid.Extensions;
using Assistant.Droid.Views.Activities.Abstract;
using Assistant.ViewModel.Login;
using RENRILIO.UI.Platforms.Droid.Converters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using MvvmCross.Converters;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Combiners;

namespace Assistant.Droid.Views.Activities.Login
{
    [Activity(
        Label = "ForgotPasswordActivity",
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class ForgotPasswordActivity : KeyboardAwareBaseActivity<ForgotPasswordViewModel>
    {
        private TextView _titleTextView;
        private ImageButton _backButton;
        private ScrollView _containerView;
        private LinearLayout _header;
        private ConstraintLayout _rootView;
        private LinearLayout _imageViewContainer;
        private EditText _phoneEditText;
        private EditText _smsEditText;
        private Button _proceedButton;
        private TextView _sendNewSmsText;
        private TextView _tooltipTextView;
        private ProgressBar _loadingIndicator;
        private TextView _hasProblemsTextView;
        private TextView _portalLinkTextView;

        private TextAppearanceSpan _hasProblemsSpan;
        private TextAppearanceSpan _portalLinkSpan;
        /// <summary>
        /// Starts false, so the phone step is shown first; this matches the visibility InitView
        /// sets.
        /// </summary>
        private bool _isAwaitingSms = false;


        public ForgotPasswordActivity() : base(Resource.Layout.activity_forgot_password)
        {
        }

        /// <summary>
        /// Target of the IsAwaitingSms binding; each real change raises PropertyChanged and swaps
        /// which of the two input fields is visible.
        /// </summary>
        public bool IsAwaitingSms
        {
            get => _isAwaitingSms;
            set
            {
                // An unchanged value returns early, so repeated sets neither raise PropertyChanged
                // nor repeat the keyboard and focus work.
                if (_isAwaitingSms == value)
                    return;

                _isAwaitingSms = value;
                OnPropertyChanged();

                if (_isAwaitingSms)
                {
                    // The keyboard is dismissed from the phone field before that field is hidden.
                    // The SMS field is then shown and asked to lay out again.
                    _phoneEditText.HideKeyboard();
                    _phoneEditText.Visibility = ViewStates.Invisible;
                    _smsEditText.Visibility = ViewStates.Visible;
                    _smsEditText?.RequestLayout();
                    // Focus is requested after a 100 ms delay through the view's message queue,
                    // not at once, so it runs after the visibility change and layout request.
                    _smsEditText?.PostDelayed(() => _smsEditText.RequestFocus(), 100);
                }
                else
                {
                    _phoneEditText.Visibility = ViewStates.Visible;
                    // Invisible rather than Gone keeps the hidden field's space in the layout, so
                    // the surrounding views keep their positions when the fields swap.
                    _smsEditText.Visibility = ViewStates.Invisible;
                }
            }
        }


        protected override void InitView()
        {
            base.InitView();
            _titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
            _backButton = FindViewById<ImageButton>(Resource.Id.arrowBackImageButton);
            _header = FindViewById<LinearLayout>(Resource.Id.header);
            _containerView = FindViewById<ScrollView>(Resource.Id.containerView);
            _rootView = FindViewById<ConstraintLayout>(Resource.Id.rootView);
            _imageViewContainer = FindViewById<LinearLayout>(Resource.Id.imageViewContainer);
            _phoneEditText = FindViewById<EditText>(Resource.Id.phoneEditText);
            _smsEditText = FindViewById<EditText>(Resource.Id.smsEditText);
            _proceedButton = FindViewById<Button>(Resource.Id.proceedButton);
            _sendNewSmsText = FindViewById<TextView>(Resource.Id.sendNewSmsText);
            _tooltipTextView = FindViewById<TextView>(Resource.Id.tooltipTextView);
            _loadingIndicator = FindViewById<ProgressBar>(Resource.Id.loadingIndicator);
            _hasProblemsTextView = FindViewById<TextView>(Resource.Id.hasProblemsTextView);
            _portalLinkTextView = FindViewById<TextView>(Resource.Id.portalLinkTextView);

            // The initial state is the phone step: phone field shown, SMS field hidden.
            _phoneEditText.Visibility = ViewStates.Visible;
            _smsEditText.Visibility = ViewStates.Invisible;

            InitRes();
        }

        protected override void OnKeyboardChanged(bool visible, int height)
        {
            // While the keyboard is visible, the image container is removed from the layout (Gone)
            // to leave room for the form, and it comes back when the keyboard closes.
            _imageViewContainer.Visibility = visible ? ViewStates.Gone : ViewStates.Visible;
        }

        protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxAndroidView<ForgotPasswordViewModel>, ForgotPasswordViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);
            bindingSet.Bind(_backButton).To(vm => vm.CloseCommand);
            bindingSet.Bind(_titleTextView).For(v => v.Text).To(vm => vm.TitleString);
            bindingSet.Bind(_phoneEditText).For(v => v.Text).To(vm => vm.PhoneNumber);
            bindingSet.Bind(_smsEditText).For(v => v.Text).To(vm => vm.SmsCode);
            bindingSet.Bind(this).For(v => v.IsAwaitingSms).To(vm => vm.IsAwaitingSms);
            bindingSet.Bind(_proceedButton).For(v => v.BindClick()).To(vm => vm.ProceedCommand);
            bindingSet.Bind(_sendNewSmsText).For(v => v.Text).To(vm => vm.SendNewSmsTimerStringPresentation);
            bindingSet.Bind(_sendNewSmsText).For(v => v.BindClick()).To(vm => vm.SendNewSmsCommand);
            bindingSet.Bind(_sendNewSmsText).For(v => v.BindVisible()).To(vm => vm.IsAwaitingSms);
            bindingSet.Bind(_tooltipTextView).For(v => v.Text).To(vm => vm.TooltipString);
            bindingSet.Bind(_proceedButton).For(v => v.Text).To(vm => vm.ActionName);
            bindingSet.Bind(_loadingIndicator).For(v => v.BindVisible()).To(vm => vm.IsLoading);

            // The help text is enabled only while ProceedCommand is not executing.
            // MvxInvertedValueCombiner negates IsExecuting, so an executing command (true) gives
            // Enabled = false.
            bindingSet.Bind(_hasProblemsTextView)
                .For(v => v.Enabled)
                .ByCombining(new MvxInvertedValueCombiner(),
                    vm => vm.ProceedCommand.IsExecuting);

            bindingSet.Bind(_hasProblemsTextView).For(v => v.BindClick()).To(vm => vm.NavigateToAppHelpCommand);
            // The span objects go into the converter parameter list as they are at this point. If
            // InitRes had not run yet, the list would hold null instead of a style.
            bindingSet.Bind(_hasProblemsTextView).For(v => v.BindTextFormatted()).To(vm => vm.HasProblemsTitle).WithConversion<StringToSpannableStringConverter>(new List<Java.Lang.Object> { _hasProblemsSpan });
            bindingSet.Bind(_portalLinkTextView).For(v => v.BindTextFormatted()).To(vm => vm.PortalBotLinkText).WithConversion<StringToSpannableStringConverter>(new List<Java.Lang.Object> { _portalLinkSpan });
            bindingSet.Bind(_portalLinkTextView).For(v => v.BindClick()).To(vm => vm.NavigateToPortalBotCommand);
        }

        private void InitRes()
        {
            // Both spans share the font, style and small text size and differ only in color: gray
            // for the help text, blue for the portal link.
            _hasProblemsSpan = new TextAppearanceSpan("@font/roboto", TypefaceStyle.Normal, Resource.Dimension.text_small_1.GetIntDimen(), Android.Content.Res.ColorStateList.ValueOf(Resource.Color.gray_light_1.GetColor()), null);
            _portalLinkSpan = new TextAppearanceSpan("@font/roboto", TypefaceStyle.Normal, Resource.Dimension.text_small_1.GetIntDimen(), Android.Content.Res.ColorStateList.ValueOf(Resource.Color.blue.GetColor()), null);
        }
    }
}
