/*
 * Lets the user pick preferred price tag formats from a searchable list. InitView looks up the
 * views and registers the activity as the search field's editor-action listener. CreateBindings
 * uses those fields to connect the search text, list items, row taps and the save button to the
 * view model. Pressing the keyboard's search action only hides the keyboard; any filtering is left
 * to the view model through the bound query.
 */
using System.CodeDom.Compiler;
using System.Linq.Expressions;
using System.Resources;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Assistant.Droid.ViewHolders.PriceTags;
using Assistant.Droid.Views.Activities.Abstract;
using Assistant.Extensions;
using Assistant.ViewModel.Login;
using Assistant.ViewModel.PriceTags;
using RENRILIO.Commands;
using RENRILIO.Extensions;
using RENRILIO.UI.Platforms.Droid.Adapters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.Views.Controls;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Platforms.Android.Views.Base;
using MvvmCross.Platforms.Android.Views.ViewPager;
using MvvmCross.Platforms.Android.WeakSubscription;
using MvvmCross.ViewModels;

namespace Assistant.Droid.Views.Activities
{
    [Activity(Theme = "@style/AppTheme", LaunchMode = LaunchMode.SingleTop, ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustNothing)]
    public class SetPreferredPriceTagFormatsActivitiy : AssistantBaseActivity<SetPreferredPriceTagFormatsViewModel>, TextView.IOnEditorActionListener
    {
        private TextView _titleTextView;
        private ImageButton _backImageButton;
        private EditText _searchEditText;
        private MvxRecyclerView _priceTagsRecycler;
        private Button _saveButton;
        public SetPreferredPriceTagFormatsActivitiy() : base(Resource.Layout.activity_set_preferred_pt_format)
        {
        }

        /// <summary>
        /// Hides the keyboard only for the Search action, but returns true for every action. The
        /// editor therefore treats each action as handled and skips its default behaviour, such as
        /// moving focus on Next.
        /// </summary>
        public bool OnEditorAction(TextView v, [GeneratedEnum] ImeAction actionId, KeyEvent e)
        {
            if (actionId == ImeAction.Search)
            {
                this.CloseKeyboard();
            }
            return true;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaches this activity from the native EditText so the listener set in InitView
                // is released. The null-conditional covers disposal before InitView has assigned
                // the field.
                _searchEditText?.SetOnEditorActionListener(null);

            }

            base.Dispose(disposing);
        }
        protected override void InitView()
        {
            base.InitView();
            _titleTextView = FindViewById<TextView>(Resource.Id.tvTitle);
            _backImageButton = FindViewById<ImageButton>(Resource.Id.btnBack);
            _priceTagsRecycler = FindViewById<MvxRecyclerView>(Resource.Id.rcPriceTagsRecycler);
            _saveButton = FindViewById<Button>(Resource.Id.btnSave);
            _searchEditText = FindViewById<EditText>(Resource.Id.editSearch);
            // Routes keyboard actions from the search field to OnEditorAction. Dispose removes
            // this registration.
            _searchEditText.SetOnEditorActionListener(this);
        }

        protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxAndroidView<SetPreferredPriceTagFormatsViewModel>, SetPreferredPriceTagFormatsViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);
            // The title text comes from a localization key, not from a view model property.
            bindingSet
                .Bind(_titleTextView)
                .ToLocalizationId("ChoosePreferredPriceTags");
            bindingSet
            .Bind(_backImageButton)
            .To(vm => vm.CloseCommand);
            // The EditText's default binding target is its text, so each edit of the search field
            // reaches PriceTagsSearchQuery.
            bindingSet
                .Bind(_searchEditText)
                .To(vm => vm.PriceTagsSearchQuery);
            bindingSet
               .Bind(_searchEditText)
               .For(v => v.Hint)
               .ToLocalizationId("InputPriceTagFormatNumber");
            // BindItem supplies an adapter that inflates item_pricetag and a
            // PriceTagItemViewHolder for each PriceTagItemViewModel. The collection is then fed
            // through ItemsSource.
            bindingSet
                .Bind(_priceTagsRecycler.BindItem<RecyclerViewBindableAdapter, PriceTagItemViewModel, PriceTagItemViewHolder>(BindingContext, Resource.Layout.item_pricetag))
                .For(v => v.ItemsSource)
                .To(vm => vm.PriceTagsCollection);
            // A tapped row runs SelectPriceTagCommand.
            bindingSet
                .Bind(_priceTagsRecycler)
                .For(v => v.ItemClick)
                .To(vm => vm.SelectPriceTagCommand);
            // The save button runs SaveCommand, and its caption is localized separately below.
            bindingSet
              .Bind(_saveButton)
              .To(vm => vm.SaveCommand);
            bindingSet
                .Bind(_saveButton)
                .For(v => v.Text)
                .ToLocalizationId("AppApply");
        }
    }

}
