/*
 * Shows the user their closest market and asks them to confirm it. InitView looks up the layout
 * views once, and CreateBindings then ties them to the view model: static captions come from
 * localization ids and the market name comes from Name. The description line is shown or hidden
 * according to IsUserHasPreviousMarket. The confirm button runs ConfirmMarketCommand and the
 * reject button runs CloseCommand.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using Assistant.Droid.Views.Activities.Abstract;
using Assistant.Extensions;
using Assistant.ViewModel.Markets;
using MvvmCross.Platforms.Android.Binding;

namespace Assistant.Droid.Views.Activities.Markets
{
    [MvvmCross.Platforms.Android.Presenters.Attributes.MvxActivityPresentation]
    [Activity(Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait,
        WindowSoftInputMode = SoftInput.StateHidden | SoftInput.AdjustResize)]
    public class ConfirmClosestMarketActivity : DoublePressExitBaseActivity<ConfirmClosestMarketViewModel>
    {
        private TextView _yourClosestMarketTextView;
        private TextView _yourClosestMarketNameTextView;
        private TextView _yourClosestMarketDescriptionTextView;
        private Button _confirmButton;
        private Button _rejectButton;


        /// <summary>
        /// Passes the confirm-closest-market layout to the base constructor; every id looked up in
        /// InitView is expected to exist in that layout.
        /// </summary>
        public ConfirmClosestMarketActivity() : base(Resource.Layout.activity_confirm_closest_market)
        {
        }


        protected override void InitView()
        {
            base.InitView();
            // Each lookup fills a field that the bindings below target, so InitView has to run
            // before CreateBindings or the bindings would be set on null views.
            _yourClosestMarketTextView = FindViewById<TextView>(Resource.Id.your_closest_market_textView);
            _yourClosestMarketNameTextView = FindViewById<TextView>(Resource.Id.your_closest_market_textView2);
            _yourClosestMarketDescriptionTextView = FindViewById<TextView>(Resource.Id.your_closest_market_textView3);
            _confirmButton = FindViewById<Button>(Resource.Id.activity_confirm_closest_market_confirm_button);
            _rejectButton = FindViewById<Button>(Resource.Id.activity_confirm_closest_market_reject_button);
        }


        protected override void CreateBindings(
            MvvmCross.Binding.BindingContext.MvxFluentBindingDescriptionSet<MvvmCross.Platforms.Android.Views.
                IMvxAndroidView<ConfirmClosestMarketViewModel>, ConfirmClosestMarketViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);
            bindingSet.Bind(_yourClosestMarketTextView).For(v => v.BindText()).ToLocalizationId("YourClosestMarketText");
            bindingSet.Bind(_yourClosestMarketNameTextView).For(v => v.BindText()).To(vm => vm.Name);
            // The description text comes from a fixed localization id rather than from the view
            // model, so only its visibility varies.
            bindingSet.Bind(_yourClosestMarketDescriptionTextView).For(v => v.BindText())
                .ToLocalizationId("DifferentMarketDescriptionText");
            // BindHidden hides the description while IsUserHasPreviousMarket is true, so it
            // appears only when that flag is false.
            bindingSet.Bind(_yourClosestMarketDescriptionTextView).For(v => v.BindHidden())
                .To(vm => vm.IsUserHasPreviousMarket);

            bindingSet.Bind(_confirmButton).To(vm => vm.ConfirmMarketCommand);
            bindingSet.Bind(_confirmButton).For(v => v.BindText()).ToLocalizationId("YesAndSaveTitle");

            // There is no dedicated reject command: the reject button simply runs CloseCommand.
            bindingSet.Bind(_rejectButton).To(vm => vm.CloseCommand);
            bindingSet.Bind(_rejectButton).For(v => v.BindText()).ToLocalizationId("NoTitle");
        }
    }
}
