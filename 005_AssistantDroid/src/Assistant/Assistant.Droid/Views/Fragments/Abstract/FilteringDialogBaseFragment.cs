/*
 * Builds the common dialog for choosing document filters. The dialog shows a title bar with a
 * close button, chips for the filters already selected with a clear-all button, an expandable list
 * of filter categories, and an apply button. `InitView` looks up the views and creates the
 * expandable list adapter, and `CreateBindings` then wires them to the view model's commands,
 * collections and localized texts. Because the adapter exists only after `InitExpandableListView`
 * has run, its `ItemsSource` binding depends on `InitView` having run first. Inflation goes
 * through a themed inflater so the dialog content takes the dialog widget style.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Assistant.Droid.Adapters;
using Assistant.Droid.Bindings;
using Assistant.Droid.ViewHolders;
using Assistant.Droid.ViewHolders.Filtering;
using Assistant.Extensions;
using Assistant.ViewModel.Abstract.Documents.Filtering;
using Assistant.ViewModel.Documents.Filtering;
using Assistant.ViewModel.Documents.Filtering.New;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.TemplateSelectors;
using RENRILIO.UI.Platforms.Droid.Views.Fragments;
using Google.Android.Material.Button;
using Google.Android.Material.Chip;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Platforms.Android.Views;
using DrawableExtensions = Android.Graphics.Drawables.DrawableExtensions;
using OS = Android.OS;

namespace Assistant.Droid.Views.Fragments.Abstract
{
    public abstract class FilteringDialogBaseFragment<TFilteringViewModel, TFilteringStateViewModel>
        : BaseDialogFragment<TFilteringViewModel>
        where TFilteringViewModel : FilteringViewModelBase<TFilteringStateViewModel>
        where TFilteringStateViewModel : FilteringStateBaseViewModel, new()
    {
        private TextView _actionBarTitleTextView;
        private ImageButton _closeButton;
        private TextView _selectedFiltersTitle;
        private MaterialButton _clearSelectedFiltersButton;
        private ChipGroup _selectedFiltersChipGroup;
        /// <summary>
        /// Each field is filled by `FindViewById` in `InitView`, and a layout without one of these
        /// ids leaves that field null.
        /// </summary>
        private MvxExpandableListView _expandableListView;
        /// <summary>
        /// Created in `InitExpandableListView`, not found in the layout.
        /// </summary>
        private ExpandableListAdapter _expandableListAdapter;
        private Button _applyButton;

        protected FilteringDialogBaseFragment(int layoutId) : base(layoutId)
        {
        }

        protected override void InitView()
        {
            base.InitView();

            _actionBarTitleTextView = View.FindViewById<TextView>(Resource.Id.actionBarTitle);
            _closeButton = View.FindViewById<ImageButton>(Resource.Id.closeButton);
            _selectedFiltersTitle = View.FindViewById<TextView>(Resource.Id.titleTextView);
            _clearSelectedFiltersButton = View.FindViewById<MaterialButton>(Resource.Id.clearFilterButton);
            _selectedFiltersChipGroup = View.FindViewById<ChipGroup>(Resource.Id.selectedFiltersChipGroup);
            _expandableListView = View.FindViewById<MvxExpandableListView>(Resource.Id.expandableListView);
            _applyButton = View.FindViewById<Button>(Resource.Id.applyButton);

            InitExpandableListView();
        }

        /// <summary>
        /// Cloning the base inflater into a `ContextThemeWrapper` makes every view inflated for
        /// this dialog use `Assistant_Widget_Dialog` styling, while keeping the base inflater's
        /// other setup.
        /// </summary>
        public override LayoutInflater OnGetLayoutInflater(OS.Bundle savedInstanceState)
        {
            LayoutInflater baseInflater = base.OnGetLayoutInflater(savedInstanceState);
            var themed = new ContextThemeWrapper(RequireContext(), Resource.Style.Assistant_Widget_Dialog);
            return baseInflater.CloneInContext(themed);
        }

        protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxFragmentView<TFilteringViewModel>, TFilteringViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            // The title and button texts come from localization ids, not from view model
            // properties.
            bindingSet.Bind(_actionBarTitleTextView).For(v => v.BindText())
                .ToLocalizationId<TextView, TFilteringViewModel>("FilteringTitle");

            bindingSet.Bind(_closeButton).To(vm => vm.CloseCommand);

            bindingSet.Bind(_selectedFiltersTitle)
                .ToLocalizationId<TextView, TFilteringViewModel>("SelectedFiltersTitle");

            bindingSet.Bind(_clearSelectedFiltersButton).To(vm => vm.ResetFiltersCommand);

            bindingSet.Bind(_clearSelectedFiltersButton).For(v => v.Text)
                .ToLocalizationId<MaterialButton, TFilteringViewModel>("ClearAllTitle");

            // `BindChipFilterItems` presents `SelectedFilters` as chips in the group, and
            // `ResetFiltersCommand` is the clear-all action for them.
            bindingSet.Bind(_selectedFiltersChipGroup).For(v => v.BindChipFilterItems())
                .To(vm => vm.SelectedFilters);

            // `FilteringCategories` feeds the adapter, which supplies the groups. Child clicks on
            // the list go to `FilterItemSelectedCommand`.
            bindingSet.Bind(_expandableListAdapter).For(v => v.ItemsSource).To(vm => vm.FilteringCategories);
            bindingSet.Bind(_expandableListView).For(v => v.ItemClick).To(vm => vm.FilterItemSelectedCommand);

            bindingSet.Bind(_applyButton).For(v => v.BindText()).ToLocalizationId<Button, TFilteringViewModel>("AppApply");
            // Applying runs `SaveCommand`, and closing runs `CloseCommand`, so changes are kept
            // only through the apply button.
            bindingSet.Bind(_applyButton).To(vm => vm.SaveCommand);
        }

        /// <summary>
        /// Maps each filter item view model type to its row layout and view holder, so a single
        /// list can mix plain, coded, status, amount, date, type, colleague and new-date rows. The
        /// first pair is given to `Create`, and the rest are added with `Register`.
        /// </summary>
        private void InitExpandableListView()
        {
            var templateSelector = MultiTypeTemplateSelector.Create<AuthorItemViewModel, AuthorItemView>(
                Resource.Layout.item_layout_filter_selectable_item);

            templateSelector.Register<DocumentTypeItemViewModel, DocumentTypeItemView>(
                Resource.Layout.item_layout_filter_selectable_item_with_code);

            templateSelector.Register<StatusItemViewModel, StatusItemView>(
                Resource.Layout.item_layout_filter_selectable_item_with_status);

            templateSelector.Register<FilteringAmountItemViewModel, AmountItemView>(
                Resource.Layout.item_layout_filter_amount_item);

            templateSelector.Register<FilteringDateItemViewModel, DateItemView>(
                Resource.Layout.item_layout_filter_date_item);

            templateSelector.Register<FilterSelectableTypeItemViewModel, FilterSelectableTypeItemView>(
                Resource.Layout.item_layout_filter_type_selectable_item);

            templateSelector.Register<ColleagueFilterItemViewModel, ColleagueFilterItemView>(
                Resource.Layout.item_layout_filter_selectable_item_with_abb);

            templateSelector.Register<NewDateFilterItemViewModel, NewDateFilterItemView>(
                Resource.Layout.item_layout_filter_date_item_with_close_button);

            // Group headers always use the expandable item layout with `ExpandableItemView`, and
            // child rows are resolved by the selector. The adapter shares the fragment's binding
            // context, cast to the Android binding context type.
            _expandableListAdapter = new ExpandableListAdapter(Context, (IMvxAndroidBindingContext)BindingContext)
            {
                GroupTemplateId = Resource.Layout.item_layout_filter_expandable_item,
                GroupViewType = typeof(ExpandableItemView),
                ItemTemplateSelector = templateSelector
            };
            // The adapter is attached here, before `CreateBindings` binds its `ItemsSource`.
            _expandableListView.SetAdapter(_expandableListAdapter);

        }
    }
}
