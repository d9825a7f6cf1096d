/*
 * Login screen that binds the phone number and password fields, the proceed button, a loading
 * indicator and two styled links to LoginViewModel, disabling input while ProceedCommand runs.
 * InitView finds the views, subscribes weakly to the button click and login text changes, makes
 * the activity the password field's touch listener and builds the link spans. CreateBindings
 * passes those spans to the text converters, so they must already exist by then. ExtendedOnCreate
 * registers a global layout listener on the root, which hides the logo when the keyboard shrinks
 * the layout and shows it again when the layout grows back. OnDestroy and Dispose undo the
 * listener and subscriptions.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Text.Method;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Assistant.Droid.Listeners;
using Assistant.Droid.Views.Activities.Abstract;
using Assistant.Extensions;
using Assistant.ViewModel.Login;
using RENRILIO.UI.Platforms.Droid.Attributes;
using RENRILIO.UI.Platforms.Droid.Converters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Platforms.Android.WeakSubscription;

namespace Assistant.Droid.Views.Activities.Login
{
    [CleanStack]
    [Activity(Label = nameof(LoginActivity), ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class LoginActivity : AssistantBaseActivity<LoginViewModel>, View.IOnTouchListener
    {
        /// <summary>
        /// Kept so Dispose can end the weak event subscriptions.
        /// </summary>
        private IDisposable _onLoginButtonClickedSubscription;
        private IDisposable _loginEditTextChangedSubscription;
        /// <summary>
        /// Root height from the latest layout pass, used by OnKeyboardHeightChanged.
        /// </summary>
        private int _rootViewHeight;
        /// <summary>
        /// Root height from the previous change, compared with the new one to detect the keyboard
        /// opening or closing.
        /// </summary>
        private int _lastContentHeight;
        private LinearLayout _root;
        private ImageView _lorvetixLoginLogoImageView;
        private TextView _forgotPasswordTextView;
        private GlobalLayoutListener _keyboardLayoutListener;
        private Button _loginButton;
        private ProgressBar _loadingIndicator;
        private TextAppearanceSpan _forgotPasswordSpan;
        private TextAppearanceSpan _hasProblemsSpan;
        private EditText _loginEditText;
        private EditText _passwordEditText;
        private TextView _hasProblemsTextView;

        public LoginActivity()
            : base(Resource.Layout.page_login)
        { }

        /// <summary>
        /// Toggles password visibility when the trailing icon of the password field is pressed, and
        /// returns true to consume that touch.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            // Only the press-down event toggles, and a null event is ignored. Returning false lets
            // the field handle the touch normally.
            if (e?.Action != MotionEventActions.Down)
            {
                return false;
            }

            // Index 2 of the compound drawables is the right-hand icon, the show/hide eye.
            var drawableWidth = _passwordEditText.GetCompoundDrawables()[2].Bounds.Width();
            var drawableStart = _passwordEditText.Right - drawableWidth;
            // Touches left of the icon are ordinary taps in the text. For example, with Right 1000
            // and a 64 px icon, the icon starts at 936, so RawX 950 toggles and RawX 500 does not.
            if (e.RawX < drawableStart)
            {
                return false;
            }

            if (v is EditText editText)
            {
                // A null transformation means the password is currently shown in plain text, so
                // the tap masks it, and otherwise unmasks it.
                if (editText.TransformationMethod == null)
                {
                    SetHidePasswordState(editText);
                }
                else
                {
                    SetShowPasswordState(editText);
                }
            }

            return true;
        }

        protected override void ExtendedOnCreate(Bundle bundle)
        {
            _keyboardLayoutListener = new GlobalLayoutListener(OnKeyboardHeightChanged);
            // If _root was not found, no listener is added and the logo never reacts to the
            // keyboard.
            _root?.ViewTreeObserver?.AddOnGlobalLayoutListener(_keyboardLayoutListener);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Removes the listener added in ExtendedOnCreate so the root view no longer calls into
            // this activity.
            _root?.ViewTreeObserver?.RemoveOnGlobalLayoutListener(_keyboardLayoutListener);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaches the activity as the touch listener so the field holds no reference back
                // to it.
                _passwordEditText.SetOnTouchListener(null);

                _onLoginButtonClickedSubscription?.Dispose();
                _onLoginButtonClickedSubscription = null;

                _loginEditTextChangedSubscription?.Dispose();
                _loginEditTextChangedSubscription = null;
            }

            base.Dispose(disposing);
        }

        protected override void InitView()
        {
            base.InitView();

            _loginButton = FindViewById<Button>(Resource.Id.signInButton);
            // The weak subscription keeps the button's Click event from holding the activity
            // alive.
            _onLoginButtonClickedSubscription = _loginButton.WeakSubscribe(nameof(_loginButton.Click), OnLoginButtonClicked);

            _loginEditText = FindViewById<EditText>(Resource.Id.loginEditText);
            _loginEditTextChangedSubscription = _loginEditText.WeakSubscribe<EditText, TextChangedEventArgs>(nameof(_loginEditText.TextChanged), OnLoginTextChanged);

            _passwordEditText = FindViewById<EditText>(Resource.Id.passwordEditText);
            // The activity handles touches itself through OnTouch for the show/hide icon.
            _passwordEditText.SetOnTouchListener(this);

            _loadingIndicator = FindViewById<ProgressBar>(Resource.Id.loadingIndicator);

            _root = FindViewById<LinearLayout>(Resource.Id.rootView);
            
            _lorvetixLoginLogoImageView = FindViewById<ImageView>(Resource.Id.lorvetixLoginLogoImageView);
            
            _forgotPasswordTextView = FindViewById<TextView>(Resource.Id.forgotPasswordButton);
            
            _hasProblemsTextView = FindViewById<TextView>(Resource.Id.navigateToAppHelpButton);

            // The spans must be created here, before CreateBindings hands them to the converters.
            InitRes();
        }

        protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxAndroidView<LoginViewModel>, LoginViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            bindingSet
                .Bind(_loginButton)
                .To(vm => vm.ProceedCommand)
                .Mode(MvvmCross.Binding.MvxBindingMode.OneWay);

            bindingSet
                .Bind(_loginButton)
                .For(v => v.Text)
                .ToLocalizationId("NextTitle");

            bindingSet
                .Bind(_loadingIndicator)
                .For(v => v.BindVisible())
                .To(vm => vm.ProceedCommand.IsExecuting);

            bindingSet
                .Bind(_loginEditText)
                .To(vm => vm.PhoneNumber);

            // The inverted combiner enables the field only while ProceedCommand is not executing,
            // and the same pattern follows for the other inputs and links.
            bindingSet
                .Bind(_loginEditText)
                .For(v => v.Enabled)
                .ByCombining(new MvvmCross.Binding.Combiners.MvxInvertedValueCombiner(), vm => vm.ProceedCommand.IsExecuting);

            bindingSet
                .Bind(_loginEditText)
                .For(v => v.Hint)
                .ToLocalizationId("LoginText");

            bindingSet
                .Bind(_passwordEditText)
                .To(vm => vm.Password);

            bindingSet
                .Bind(_passwordEditText)
                .For(v => v.Enabled)
                .ByCombining(new MvvmCross.Binding.Combiners.MvxInvertedValueCombiner(), vm => vm.ProceedCommand.IsExecuting);

            bindingSet
                .Bind(_passwordEditText)
                .For(v => v.Hint)
                .ToLocalizationId("PasswordText");

            bindingSet
                .Bind(_forgotPasswordTextView)
                .For(v => v.Enabled)
                .ByCombining(new MvvmCross.Binding.Combiners.MvxInvertedValueCombiner(), vm => vm.ProceedCommand.IsExecuting);

            bindingSet
                .Bind(_forgotPasswordTextView)
                .For(v => v.BindClick())
                .To(vm => vm.ForgotPasswordCommand);

            // The converter applies the blue span from InitRes to the localized title.
            bindingSet
                .Bind(_forgotPasswordTextView)
                .For(v => v.BindTextFormatted())
                .To(vm => vm.ForgotYourPasswordTitle)
                .WithConversion<StringToSpannableStringConverter>(new List<Java.Lang.Object> { _forgotPasswordSpan });

            bindingSet
                .Bind(_hasProblemsTextView)
                .For(v => v.Enabled)
                .ByCombining(new MvvmCross.Binding.Combiners.MvxInvertedValueCombiner(), vm => vm.ProceedCommand.IsExecuting);

            bindingSet
                .Bind(_hasProblemsTextView)
                .For(v => v.BindClick())
                .To(vm => vm.NavigateToAppHelpCommand);

            bindingSet
                .Bind(_hasProblemsTextView)
                .For(v => v.BindTextFormatted())
                .To(vm => vm.HasProblemsTitle)
                .WithConversion<StringToSpannableStringConverter>(new List<Java.Lang.Object> { _hasProblemsSpan });
        }

        /// <summary>
        /// Returns the full physical display height. If the window manager or display is missing,
        /// the point stays at 0 and 0 is returned.
        /// </summary>
        private int GetFullDisplayHeight()
        {
            var size = new Android.Graphics.Point();
            WindowManager?.DefaultDisplay?.GetRealSize(size);

            return size.Y;
        }

        private void OnKeyboardHeightChanged()
        {
            // Runs on every global layout pass, and returns early when the root's bottom still
            // equals the stored height.
            if (_root.Bottom == _rootViewHeight)
            {
                return;
            }

            _rootViewHeight = _root.MeasuredHeight;

            // A drop of more than 100 px means the keyboard opened, so the logo is hidden. For
            // example, going from 1800 to 1000 gives 1800 > 1100.
            if (_lastContentHeight > _rootViewHeight + 100)
            {
                _lorvetixLoginLogoImageView.Visibility = ViewStates.Gone;
                _lorvetixLoginLogoImageView.ScaleX = 0;
                _lorvetixLoginLogoImageView.ScaleY = 0;
            }

            // A rise of more than 100 px means the keyboard closed, so the logo is shown. Changes
            // of 100 px or less leave it as it is. On the first pass the last height is 0, so any
            // root taller than 100 px shows the logo.
            if (_rootViewHeight > _lastContentHeight + 100)
            {
                _lorvetixLoginLogoImageView.Visibility = ViewStates.Visible;
                _lorvetixLoginLogoImageView.ScaleX = 1;
                _lorvetixLoginLogoImageView.ScaleY = 1;
            }

            _lastContentHeight = _rootViewHeight;
            // Asks for a new layout so the changed visibility and scale take effect.
            _root.RequestLayout();
        }

        private void InitRes()
        {
            // Both spans use the Roboto normal face at the 14sp dimension and differ only in
            // colour: blue for the forgot-password link and orange for the help link.
            _forgotPasswordSpan = new TextAppearanceSpan("@font/roboto", TypefaceStyle.Normal, Resource.Dimension.MediumTextSize_14sp.GetIntDimen(), Android.Content.Res.ColorStateList.ValueOf(Resource.Color.blue.GetColor()), null);
            _hasProblemsSpan = new TextAppearanceSpan("@font/roboto", TypefaceStyle.Normal, Resource.Dimension.MediumTextSize_14sp.GetIntDimen(), Android.Content.Res.ColorStateList.ValueOf(Resource.Color.orange_500.GetColor()), null);

        }

        private static void SetShowPasswordState(EditText editTextView)
        {
            // Clearing the transformation shows the password as plain text, with the eye icon on
            // the right.
            editTextView.TransformationMethod = null;
            editTextView.SetCompoundDrawablesWithIntrinsicBounds(0, 0, Resource.Drawable.ic_pass_eye_enable, 0);
        }

        private static void SetHidePasswordState(EditText editTextView)
        {
            // The password transformation masks the text, and the icon changes to the crossed-out
            // eye.
            var transformationMethod = new Android.Text.Method.PasswordTransformationMethod();

            editTextView.TransformationMethod = transformationMethod;
            editTextView.SetCompoundDrawablesWithIntrinsicBounds(0, 0, Resource.Drawable.ic_visibility_off_24, 0);
        }

        private void OnLoginButtonClicked(object sender, System.EventArgs e)
        {
            // Hides the soft keyboard when the login button is tapped, alongside the bound
            // ProceedCommand.
            this.CloseKeyboard();
        }

        private void OnLoginTextChanged(object sender, TextChangedEventArgs e)
        {
            // Moves the cursor to the end after every change, so text set through the binding
            // keeps the caret after the last character.
            _loginEditText.SetSelection(_loginEditText.Length());
        }
    }
}
