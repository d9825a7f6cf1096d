/*
 * Presents the list of app languages. Each LanguageItemViewModel in Languages is shown with
 * LanguageItemViewHolder, and a tap on an item is routed to ChangeLanguageCommand. The close
 * button runs CloseCommand, the title is localized, and a loading view is visible while
 * InitializeCommand is executing.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using Assistant.Droid.ViewHolders.More;
using Assistant.Extensions;
using Assistant.ViewModel.More.Language;
using RENRILIO.UI.Platforms.Droid.Adapters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.Views.Activities;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Assistant.Droid.Views.Activities.More
{
    [MvxActivityPresentation]
    [Activity(Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait,
        WindowSoftInputMode = SoftInput.StateHidden | SoftInput.AdjustResize)]
    public class SelectLanguageActivity : BaseActivity<SelectLanguageViewModel>
    {
        private ImageButton closeImageButton;
        private TextView actionBarTitleTextView;
        private MvxRecyclerView languagesRecyclerView;
        private View loadingViewLayout;


        public SelectLanguageActivity() : base(Resource.Layout.activity_select_language)
        {
        }


        protected override void InitView()
        {
            base.InitView();
            // All four lookups must succeed before CreateBindings runs, since every binding there
            // targets one of these fields.
            loadingViewLayout = FindViewById<View>(Resource.Id.infinite_loading);
            closeImageButton = FindViewById<ImageButton>(Resource.Id.close_imageButton);
            actionBarTitleTextView = FindViewById<TextView>(Resource.Id.actionbar_title_textView);
            languagesRecyclerView = FindViewById<MvxRecyclerView>(Resource.Id.languages_list);
        }


        protected override void CreateBindings(
            MvvmCross.Binding.BindingContext.MvxFluentBindingDescriptionSet<MvvmCross.Platforms.Android.Views.
                IMvxAndroidView<SelectLanguageViewModel>, SelectLanguageViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);
            bindingSet.Bind(closeImageButton).To(vm => vm.CloseCommand);
            // With no For clause, the title binds the text view's default target, its text, to the
            // localized AppLanguageTitle.
            bindingSet.Bind(actionBarTitleTextView).ToLocalizationId("AppLanguageTitle");

            // The adapter builds one row per entry in Languages from the language option layout,
            // and LanguageItemViewHolder binds each row.
            bindingSet.Bind(languagesRecyclerView.BindItem<RecyclerViewBindableAdapter, LanguageItemViewModel,
                    LanguageItemViewHolder>(BindingContext, Resource.Layout.list_item_language_option))
                .For(v => v.ItemsSource).To(vm => vm.Languages);
            // ItemClick passes the clicked item to ChangeLanguageCommand, so the command receives
            // the chosen LanguageItemViewModel rather than a position.
            bindingSet.Bind(languagesRecyclerView).For(v => v.ItemClick).To(vm => vm.ChangeLanguageCommand);
            // The loading view is visible only while InitializeCommand is executing and is hidden
            // otherwise.
            bindingSet.Bind(loadingViewLayout).For(v => v.BindVisible()).To(vm => vm.InitializeCommand.IsExecuting);
        }
    }
}
