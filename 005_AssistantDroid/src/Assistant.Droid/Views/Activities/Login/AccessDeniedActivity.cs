/*
 * Shows an access-denied screen whose image, title and retry button all come from the view model.
 * InitView looks up the three views in the layout passed to the base constructor, and
 * CreateBindings wires them to the view model's command, texts and reason. The bindings read these
 * view fields, so InitView must have filled them before CreateBindings runs, or the bindings would
 * target null views.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using Assistant.Droid.Converters;
using Assistant.Droid.Views.Activities.Abstract;
using Assistant.ViewModel.Denied;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Binding.BindingContext;

namespace Assistant.Droid.Views.Activities.Login
{
    [Activity(
        Theme = "@style/AppTheme",
        ScreenOrientation = ScreenOrientation.Portrait,
        WindowSoftInputMode = SoftInput.AdjustNothing)]
    public class AccessDeniedActivity : DoublePressExitBaseActivity<AccessDeniedViewModel>
    {
        private TextView _titleTextView;
        private Button _repeatButton;
        private ImageView _accessDeniedImageView;

        public AccessDeniedActivity() : base(Resource.Layout.activity_access_denied)
        {
        }

        protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxAndroidView<AccessDeniedViewModel>, AccessDeniedViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);
            bindingSet.Bind(_repeatButton).To(vm => vm.RepeatCommand);
            bindingSet.Bind(_repeatButton).For(v => v.BindText()).To(vm => vm.RepeatActionText);
            bindingSet.Bind(_titleTextView).To(vm => vm.ReasonText);
            // The image is picked by passing the Reason value through ReasonToImageConverter,
            // which turns it into a drawable id; that converter decides which image each reason
            // gets.
            bindingSet.Bind(_accessDeniedImageView).For(v => v.BindDrawableId()).To(vm => vm.Reason).WithConversion<ReasonToImageConverter>();
        }

        protected override void InitView()
        {
            base.InitView();
            _accessDeniedImageView = FindViewById<ImageView>(Resource.Id.accessDeniedImageView);
            _titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
            _repeatButton = FindViewById<Button>(Resource.Id.repeatButton);
        }
    }
}
