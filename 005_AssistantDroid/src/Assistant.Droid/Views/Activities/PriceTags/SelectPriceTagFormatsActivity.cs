/*
 * Lets the user pick price tag formats from an expandable, searchable list and confirm the choice.
 * InitView finds the views, registers this activity as the search field's editor-action listener
 * and attaches an expandable adapter. CreateBindings then binds the adapter to ItemsList, the
 * search text to SearchQuery and the buttons to the close and select commands. The listener
 * registered in InitView is removed again in Dispose.
 */
using System.Runtime.CompilerServices;
using Android.Content.PM;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Assistant.Droid.Adapters;
using Assistant.Droid.Bindings;
using Assistant.Droid.ViewHolders;
using Assistant.Droid.ViewHolders.PriceTags;
using Assistant.Droid.Views.Activities.Abstract;
using Assistant.Extensions;
using Assistant.ViewModel.Documents.Search;
using Assistant.ViewModel.PriceTags;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.TemplateSelectors;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Bindings.Source;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using AvCadapterView = Android.Widget.AdapterView;

namespace Assistant.Droid.Views.Activities.PriceTags
{
    /// <summary>
    /// Select formats and sizes price tag <see cref="BaseActivity"/>
    /// </summary>
    [Activity(Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustNothing)]
    public class SelectPriceTagFormatsActivity : AssistantBaseActivity<SelectPriceTagFormatsViewModel>, TextView.IOnEditorActionListener
    {
        /// <summary>
        /// The view fields are filled by InitView and read by CreateBindings.
        /// </summary>
        private TextView _titleTextView;
        private ImageButton _closeImageButton;
        private Button _confirmButton;
        private MvxExpandableListView _expandableListView;
        private EditText _searchEditText;
        /// <summary>
        /// Stays null when the layout has no expandable list view.
        /// </summary>
        private ExpandableListAdapter _expandableAdapter;

        /// <summary>
        /// Constructor
        /// </summary>
        public SelectPriceTagFormatsActivity() : base(Resource.Layout.select_price_tag_formats_settings_activity) { }

        /// <inheritdoc cref="TextView.IOnEditorActionListener" />
        public bool OnEditorAction(TextView v, [Android.Runtime.GeneratedEnum] ImeAction actionId, KeyEvent e)
        {
            // Only the Search action closes the keyboard.
            if (actionId == ImeAction.Search)
            {
                this.CloseKeyboard();
            }

            // Returns true for every action, so each editor action is reported as handled.
            return true;
        }

        #region Life cycle

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unregisters the listener set in InitView so the edit text no longer refers back
                // to this activity.
                _searchEditText?.SetOnEditorActionListener(null);
            }

            base.Dispose(disposing);
        }

        protected override void OnPostCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnPostCreate(savedInstanceState);

            // Moves focus to the list after creation, so the search field does not hold the
            // initial focus.
            _expandableListView?.RequestFocus();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Crete binding
        /// </summary>
        /// <param name="bindingSet">Binding set</param>
        protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxAndroidView<SelectPriceTagFormatsViewModel>, SelectPriceTagFormatsViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            bindingSet.Bind(_titleTextView).ToLocalizationId("Formats");
            bindingSet.Bind(_closeImageButton).To(vm => vm.CloseCommand);
            // The search field text goes to SearchQuery; the list it filters is not bound here.
            bindingSet.Bind(_searchEditText).To(vm => vm.SearchQuery);
            // The items source is bound on the adapter built in InitExpandbleListView, not on the
            // list view.
            bindingSet.Bind(_expandableAdapter).For(v => v.ItemsSource).To(vm => vm.ItemsList);
            bindingSet.Bind(_confirmButton).To(vm => vm.SelectFormatsCommand);
            bindingSet.Bind(_confirmButton).For(v => v.Text).ToLocalizationId("AppApply");
        }

        /// <summary>
        /// Initialize layout views
        /// </summary>
        protected override void InitView()
        {
            base.InitView();

            _titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
            _confirmButton = FindViewById<Button>(Resource.Id.confirmButton);
            _closeImageButton = FindViewById<ImageButton>(Resource.Id.closeImageButton);
            _searchEditText = FindViewById<EditText>(Resource.Id.searchValueEditText);
            _expandableListView = FindViewById<MvxExpandableListView>(Resource.Id.expandableListView);

            // Makes OnEditorAction receive this field's keyboard actions.
            _searchEditText?.SetOnEditorActionListener(this);
            
            InitExpandbleListView();
        }

        private void InitExpandbleListView()
        {
            // Returns early when the layout has no such list, so no adapter is created.
            if (_expandableListView == null)
            {
                return;
            }

            // Groups use the group layout and ExpandableItemView. Every child row is a
            // PriceTagFormatItemViewModel shown with PriceTagFormatItemView.
            _expandableAdapter = new ExpandableListAdapter(this, BindingContext)
            {
                GroupTemplateId = Resource.Layout.expandable_list_group_view,
                GroupViewType = typeof(ExpandableItemView),
                ItemTemplateSelector = SingleTypeTemplateSelector.Create<PriceTagFormatItemViewModel, PriceTagFormatItemView>(Resource.Layout.get_single_price_tag_format_info_item_view)
            };

            _expandableListView.SetAdapter(_expandableAdapter);
        }

        #endregion
    }
}
