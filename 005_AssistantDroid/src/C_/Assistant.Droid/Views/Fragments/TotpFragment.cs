/*
 * Shows a time-based one-time passcode from an OtpNet Totp object inside a circular progress
 * indicator. The code text and progress are refreshed once per second. The view model pushes
 * OtpLifetime and OtpObject into the fragment through one-way bindings. The OtpLifetime setter
 * sets the indicator's duration and style. The first OtpObject value starts a shared timer whose
 * tick recomputes the code and the progress. OnDestroy disposes the timer.
 */
using Android.Widget;
using Assistant.Droid.Views.Controls;
using Assistant.Droid.Views.Fragments.Abstract;
using Assistant.Extensions;
using Assistant.ViewModel;
using Google.Android.Material.Card;
using OtpNet;
using System;
using System.Timers;
using AndroidX.Core.Content.Resources;
using RENRILIO.UI.Platforms.Droid.Extensions;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Assistant.Droid.Views.Fragments
{
    [MvxTabLayoutPresentation
    (
        ViewType = typeof(TotpFragment),
        TabLayoutResourceId = Resource.Id.tab_layout,
        ViewPagerResourceId = Resource.Id.viewpager_fragment_container,
        Title = "OneTimePasscode",
        Tag = nameof(TotpFragment),
        IsCacheableFragment = true,
        AddFragment = true,
        ActivityHostViewModelType = typeof(Assistant.ViewModel.TabsRootViewModel)
    )]
    public class TotpFragment : AssistantBaseFragment<TOtpViewModel>
    {
        private ImageButton _backButton;
        private TextView _titleTextView;
        private TextView _messageTextView;
        private CircularProgressTextIndicator _otpLifeProgressIndicator;
        private System.Timers.Timer _otpTimer;
        private Totp _otpObject;
        private int _otpLifetime;

        public TotpFragment() : base(Resource.Layout.fragment_totp) { }

        public int OtpLifetime
        {
            get => _otpLifetime;
            set
            {
                _otpLifetime = value;
                // Every lifetime value resets the indicator's duration and reapplies its text and
                // track styling.
                InitProgressIndicator(_otpLifetime);
            }
        }

        public Totp OtpObject
        {
            get => _otpObject;
            set
            {
                _otpObject = value;

                SetOtpProgress();
                // Shows the current code straight away instead of waiting for the first timer
                // tick. If OtpObject is null, no code text is shown.
                _otpLifeProgressIndicator.ProgressText = _otpObject?.ComputeTotp();

                // The timer is created only once, ticking every 1000 ms. Later OtpObject values
                // reuse it, and the tick reads OtpObject each time.
                _otpTimer ??= TimerExtensions.CreateAndStart(1000d, OnTimerElapsed, true);
            }
        }

        protected override void InitView()
        {
            base.InitView();
            _backButton = View.FindViewById<ImageButton>(Resource.Id.back_icon);
            _titleTextView = View.FindViewById<TextView>(Resource.Id.title_textview);
            _messageTextView = View.FindViewById<TextView>(Resource.Id.fragment_totp_message_textview);
            _otpLifeProgressIndicator = View.FindViewById<CircularProgressTextIndicator>(Resource.Id.otp_life_progressindicator);

            var qrContainer = View.FindViewById<MaterialCardView>(Resource.Id.fragment_totp_details_qr_container);
            // The QR card in the shared layout is always hidden in this fragment.
            qrContainer.Visibility = Android.Views.ViewStates.Gone;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            _otpTimer?.DisposeTimer(OnTimerElapsed);
            // Clearing the field lets a later OtpObject assignment create a new timer through the
            // ??= above.
            _otpTimer = null;
        }

        protected override void CreateBindings(MvvmCross.Binding.BindingContext.MvxFluentBindingDescriptionSet<MvvmCross.Platforms.Android.Views.IMvxFragmentView<TOtpViewModel>, TOtpViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            bindingSet.Bind(_backButton).To(vm => vm.CloseCommand);

            // The back button is visible only while the view model's ShouldOverridePresentation is
            // true.
            bindingSet.Bind(_backButton).For(v => v.BindVisible()).To(vm => vm.ShouldOverridePresentation);

            bindingSet.Bind(_titleTextView)
                .ToLocalizationId("OneTimePasscode");

            bindingSet.Bind(this).For(v => v.OtpLifetime).To(vm => vm.OtpLifetime)
                      .OneWay();
            bindingSet.Bind(this).For(v => v.OtpObject).To(vm => vm.OtpObject)
                      .OneWay();

            bindingSet.Bind(_messageTextView)
                      .ToLocalizationId("OtpMessage");
        }

        private void InitProgressIndicator(int otpLifetime)
        {
            _otpLifeProgressIndicator.Duration = otpLifetime;
            _otpLifeProgressIndicator.SetupTextStyle(textColor: Resource.Color.colorPrimary.GetColor(),
                                                     textSizeInPx: Resource.Dimension.font_header.GetFloatDimen(),
                                                     typeface: ResourcesCompat.GetFont(Activity, Resource.Font.assistant_medium));
            _otpLifeProgressIndicator.SetupIndicator(indicatorColor: Resource.Color.colorPrimaryTranslucent.GetColor(),
                                                     trackThickness: Resource.Dimension.circle_progress_indicator_background_stroke.GetIntDimen());
        }

        private void OnTimerElapsed(object sender, ElapsedEventArgs e)
        {
            var computedOtp = OtpObject?.ComputeTotp();

            // The text change is posted to the indicator's UI thread. It is skipped when the code
            // has not changed, so most ticks within a time window do nothing.
            _otpLifeProgressIndicator.Post(() =>
            {
                if (_otpLifeProgressIndicator.ProgressText == computedOtp)
                    return;

                _otpLifeProgressIndicator.ProgressText = computedOtp;
            });

            SetOtpProgress();
        }

        private void SetOtpProgress()
        {
            var remainingSeconds = OtpObject?.RemainingSeconds() ?? 0;
            // Counts elapsed steps with one extra, so the ring is never empty. With a lifetime of
            // 30 s, 30 s remaining gives 1 step and 1 s remaining gives 30 steps. With no
            // OtpObject, remaining is 0, which gives lifetime + 1 steps. The step count is
            // multiplied by StepSize and rounded up.
            var progressValue = (OtpLifetime - remainingSeconds + 1) * _otpLifeProgressIndicator.StepSize;
            _otpLifeProgressIndicator.Progress = (int)Math.Ceiling(progressValue);
        }
    }
}
