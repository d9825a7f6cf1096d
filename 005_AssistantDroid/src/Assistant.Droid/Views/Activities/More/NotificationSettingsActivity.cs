/*
 * Lets the user edit notification settings grouped into sections. InitView finds the views, and
 * CreateBindings binds the title, the back button, a recycler view fed by the view model's
 * Sections, a save button and a loading view. Each section is drawn through the bindable adapter
 * with NotificationSettingSectionViewHolder and the section list-item layout. The loading view
 * follows InitializeCommand.IsExecuting, so it is visible only while that command runs.
 */
using System.Linq.Expressions;
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using Assistant.Droid.ViewHolders.More;
using Assistant.Droid.Views.Activities.Abstract;
using Assistant.Extensions;
using Assistant.ViewModel.More;
using Assistant.ViewModel.More.Items;
using AndroidX.RecyclerView.Widget;
using RENRILIO.UI.Platforms.Droid.Adapters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using Google.Android.Material.Button;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Assistant.Droid.Views.Activities.More
{
    [MvxActivityPresentation]
    [Activity(Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait,
        WindowSoftInputMode = SoftInput.StateHidden | SoftInput.AdjustResize)]
    public class NotificationSettingsActivity : AssistantBaseActivity<NotificationsSettingsViewModel>
    {
        private ImageButton _backImageButton;
        private TextView _actionBarTitleTextView;
        private MvxRecyclerView _recyclerView;
        private MaterialButton _saveButton;
        private View _loadingViewLayout;


        public NotificationSettingsActivity() : base(Resource.Layout.activity_notification_settings)
        {
        }


        protected override void InitView()
        {
            base.InitView();
            // The back button uses the shared close_imageButton id, so the activity layout must
            // contain a view with that id.
            _backImageButton = FindViewById<ImageButton>(Resource.Id.close_imageButton);
            _actionBarTitleTextView = FindViewById<TextView>(Resource.Id.actionbar_title_textView);
            _recyclerView = FindViewById<MvxRecyclerView>(Resource.Id.activity_notification_settings_recyclerView);
            _saveButton = FindViewById<MaterialButton>(Resource.Id.save_button);
            _loadingViewLayout = FindViewById<View>(Resource.Id.infinite_loading);
        }


        protected override void CreateBindings(
            MvvmCross.Binding.BindingContext.MvxFluentBindingDescriptionSet<MvvmCross.Platforms.Android.Views.
                IMvxAndroidView<NotificationsSettingsViewModel>, NotificationsSettingsViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);
            // Unlike the other captions, the title comes from the view model's Title property
            // rather than from a localization id.
            bindingSet.Bind(_actionBarTitleTextView).To(vm => vm.Title);
            bindingSet.Bind(_backImageButton).To(vm => vm.CloseCommand);

            // BindItem configures the recycler view with the bindable adapter, the item view model
            // and view holder types, and the item layout; its result is then bound so that
            // ItemsSource follows Sections.
            bindingSet.Bind(_recyclerView.BindItem<RecyclerViewBindableAdapter,
                    NotificationsSettingsSectionItemViewModel, NotificationSettingSectionViewHolder>(BindingContext,
                    Resource.Layout.list_item_notification_settings_section))
                .For(v => v.ItemsSource).To(vm => vm.Sections);
            // Saving happens only through SaveChangesCommand on this button; the back button runs
            // CloseCommand instead.
            bindingSet.Bind(_saveButton).To(vm => vm.SaveChangesCommand);
            bindingSet.Bind(_saveButton).For(v => v.Text).ToLocalizationId("AppApply");
            // Binding to IsExecuting keeps the loading view in step with InitializeCommand without
            // a separate flag on the view model.
            bindingSet.Bind(_loadingViewLayout).For(v => v.BindVisible())
                .To(vm => vm.InitializeCommand.IsExecuting);
        }
    }
}
