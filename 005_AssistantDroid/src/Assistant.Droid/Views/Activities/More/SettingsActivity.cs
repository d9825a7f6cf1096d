/*
 * Shows app settings as a sectioned list. SettingsCollection items are rendered with
 * SettingsSectionViewHolder, the apply button runs ApplyChangesCommand and the back button runs
 * CloseCommand. Unlike the neighbouring screens, its Activity attribute sets no theme or
 * soft-input mode, and the screen has no loading indicator.
 */
using Android.App;
using Android.Content.PM;
using Android.Widget;
using Assistant.Droid.ViewHolders.More;
using Assistant.Droid.Views.Activities.Abstract;
using Assistant.Extensions;
using Assistant.ViewModel.More;
using Assistant.ViewModel.More.Items;
using RENRILIO.UI.Platforms.Droid.Adapters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using Google.Android.Material.Button;
using MvvmCross.DroidX.RecyclerView;

namespace Assistant.Droid.Views.Activities.More
{
    /// <summary>
    /// Only a label and the portrait lock are declared, so the activity uses the application's
    /// default theme.
    /// </summary>
    [Activity(Label = "SettingsActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SettingsActivity : AssistantBaseActivity<SettingsViewModel>
    {
        private ImageButton _backImageButton;
        private TextView _actionBarTitleTextView;
        private MvxRecyclerView _recyclerView;
        private MaterialButton _applyButton;


        public SettingsActivity() : base(Resource.Layout.activity_settings)
        {
        }


        protected override void InitView()
        {
            // The base InitView runs first, then the lookups fill the four fields that
            // CreateBindings relies on.
            base.InitView();
            _backImageButton = FindViewById<ImageButton>(Resource.Id.close_imageButton);
            _actionBarTitleTextView = FindViewById<TextView>(Resource.Id.actionbar_title_textView);
            _recyclerView = FindViewById<MvxRecyclerView>(Resource.Id.activity_settings_main_recyclerView);
            _applyButton = FindViewById<MaterialButton>(Resource.Id.activity_settings_apply_button);
        }


        protected override void CreateBindings(
            MvvmCross.Binding.BindingContext.MvxFluentBindingDescriptionSet<MvvmCross.Platforms.Android.Views.
                IMvxAndroidView<SettingsViewModel>, SettingsViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);
            bindingSet.Bind(_backImageButton).To(vm => vm.CloseCommand);
            bindingSet.Bind(_actionBarTitleTextView).ToLocalizationId("SettingsMenuTitle");
            // Each SettingsSectionItemViewModel becomes one row, built from the list-item layout
            // named here and bound by SettingsSectionViewHolder.
            bindingSet.Bind(_recyclerView.BindItem<RecyclerViewBindableAdapter, SettingsSectionItemViewModel,
                    SettingsSectionViewHolder>(BindingContext, Resource.Layout.list_item_notification_settings_section))
                .For(v => v.ItemsSource).To(vm => vm.SettingsCollection);
            // Changes are acted on only when ApplyChangesCommand runs from this button; leaving
            // through the back button runs CloseCommand instead.
            bindingSet.Bind(_applyButton).To(vm => vm.ApplyChangesCommand);
            bindingSet.Bind(_applyButton).For(v => v.Text).ToLocalizationId("AppApply");
        }
    }
}
