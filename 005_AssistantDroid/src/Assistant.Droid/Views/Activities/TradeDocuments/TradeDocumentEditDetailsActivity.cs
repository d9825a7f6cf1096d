/*
 * Edits the item list of a trade document. Rows can be removed by swiping, through the
 * removable-items base activity that owns the RecyclerView. InitView finds the header, summary and
 * save views and builds the title span. CreateBindings then binds them: the title, the back and
 * add-products buttons, a list of cart and info rows, the total price, and saving. The view
 * model's CloseCommand is also copied onto this activity's own CloseCommand property, which the
 * system back press runs instead of the default behavior.
 */
using Android.Content.PM;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Assistant.Droid.Adapters;
using Assistant.Droid.Callbacks;
using Assistant.Droid.Decorators;
using Assistant.Droid.LayoutManagers;
using Assistant.Droid.ViewHolders.Cart;
using Assistant.Droid.ViewHolders.TradeDocuments;
using Assistant.Droid.Views.Activities.Abstract;
using Assistant.ViewModel.Abstract;
using Assistant.ViewModel.Documents.Editing;
using RENRILIO.Commands;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.ViewModel;
using Google.Android.Material.Button;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using System.Runtime.CompilerServices;
using Assistant.Extensions;
using Assistant.ViewModel.Cart;
using Assistant.ViewModel.Cart.CartItem;
using RENRILIO.UI.Platforms.Droid.Converters;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Converters;
using MvvmCross.Platforms.Android.Binding.Binders;

namespace Assistant.Droid.Views.Activities.TradeDocuments
{
    [Activity(Label = "TradeDocumentEditDetailsActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class TradeDocumentEditDetailsActivity : RemovableItemsActivity<TradeDocumentEditDetailsViewModel, MvxItemViewModel, QuantityDimensCartItemBaseViewModel>
    {
        /// <summary>
        /// Font span used as the title converter parameter; created in InitResources.
        /// </summary>
        private TextAppearanceSpan _documentNameSpan;
        private ImageButton _backButton;
        private ImageButton _addProductsToDocumentButton;
        private TextView _titleTextView;
        private TextView _totalPricePlaceholderTextView;
        private TextView _totalPriceTextView;
        private Button _saveButton;
        private View _editSummaryView;

        /// <summary>
        /// Constructor
        /// </summary>
        public TradeDocumentEditDetailsActivity() : base(Resource.Layout.trade_document_edit_details_settings_activity) {}

        #region Commands

        /// <summary>
        /// Close action command
        /// </summary>
        public ISafeAsyncCommand CloseCommand { get; set; }

        #endregion

        #region Private methods

        /// <summary>
        /// Identifies the snackbar layout the base activity uses for swipe-to-delete.
        /// </summary>
        protected override int SnackbarLayoutId => Resource.Id.quantity_dimens_cart_snackbar_layout_swipe_to_delete;

        /// <summary>
        /// Get <see cref="QuantityDimensCartItemBaseViewModel"/> swipe to delete method container
        /// </summary>
        /// <returns></returns>
        protected override SwipeToDeleteCallback<QuantityDimensCartItemBaseViewModel> GetSwipeToDeleteCallback()
        {
            // Passes 0 and ItemTouchHelper.Left to the callback; the Left flag selects leftward
            // swipes.
            return new SwipeToDeleteCallback<QuantityDimensCartItemBaseViewModel>(0, ItemTouchHelper.Left);
        }

        /// <summary>
        /// Custom back pressed actions
        /// </summary>
        public override void OnBackPressed()
        {
            // Skips the base implementation, so the activity is not finished directly; closing is
            // left to the command. If the binding has not set it yet, back does nothing. False is
            // passed as the command parameter.
            CloseCommand?.ExecuteAsync(false);
        }

        protected override void InitView()
        {
            base.InitView();

            _titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
            _backButton = FindViewById<ImageButton>(Resource.Id.backButton);
            _addProductsToDocumentButton = FindViewById<ImageButton>(Resource.Id.addProductsToDocumentButton);
            _editSummaryView = FindViewById<View>(Resource.Id.editSummaryContainer);
            _saveButton = FindViewById<Button>(Resource.Id.saveButton);
            _totalPricePlaceholderTextView = FindViewById<TextView>(Resource.Id.totalPricePlaceholderTextView);
            _totalPriceTextView = FindViewById<TextView>(Resource.Id.totalPriceTextView);

            // Runs after the views are found and before CreateBindings uses the span.
            InitResources();
        }

        protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxAndroidView<TradeDocumentEditDetailsViewModel>, TradeDocumentEditDetailsViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);
            bindingSet.Bind(_titleTextView).For(v => v.BindTextFormatted()).To(vm => vm.Title)
                .WithConversion<StringToSpannableStringConverter>(new Java.Lang.Object[] { _documentNameSpan });
            bindingSet.Bind(_backButton).To(vm => vm.CloseCommand);
            bindingSet.Bind(_addProductsToDocumentButton).To(vm => vm.StartAddProductsCommand);

            // Hides the whole summary with the total and save button while the item list is empty.
            bindingSet.Bind(_editSummaryView).For(v => v.BindHidden()).To(vm => vm.ItemsCollection.IsEmpty);

            // Maps row types to holders and layouts. The one-, two- and three-item cart rows use
            // swipe-to-delete layouts, and TradeDocumentEditInfoItemViewModel uses the info item
            // layout. RecyclerView comes from the base activity.
            bindingSet.Bind(RecyclerView
                    .BindMultiItems<SwipeableSingleSelectionRecyclerAdapter<QuantityDimensCartItemBaseViewModel>, OneQuantityDimensCartItemViewModel, OneQuantityDimensCartViewHolder>(BindingContext, Resource.Layout.one_item_quantity_dimens_cart_list_item_view_swipe_to_delete)
                    .BindItem<TwoQuantityDimensCartItemViewModel, TwoQuantityDimensCartViewHolder>(Resource.Layout.two_items_quantity_dimens_cart_list_item_view_swipe_to_delete)
                    .BindItem<ThreeQuantityDimensCartItemViewModel, ThreeQuantityDimensCartViewHolder>(Resource.Layout.three_items_quantity_dimens_cart_list_item_view_swipe_to_delete)
                    .BindItem<TradeDocumentEditInfoItemViewModel, TradeDocumentEditInfoItemViewHolder>(Resource.Layout.trade_document_edit_info_item_layout)).
                For(v => v.ItemsSource).To(vm => vm.ItemsCollection);

            bindingSet.Bind(RecyclerView).For(v => v.ItemClick).To(vm => vm.SelectItemCommand);

            bindingSet.Bind(_totalPricePlaceholderTextView).ToLocalizationId("PriceWithPdv");
            bindingSet.Bind(_totalPriceTextView).To(vm => vm.TotalPrice);

            bindingSet.Bind(_saveButton).To(vm => vm.SaveCommand);
            bindingSet.Bind(_saveButton).For(v => v.BindText()).ToLocalizationId("SaveTitle");

            // Copies the view model's CloseCommand onto this activity's CloseCommand property;
            // OnBackPressed runs it.
            bindingSet.Bind(this).For(v => v.CloseCommand).To(vm => vm.CloseCommand);
        }

        protected override void SetRecyclerViewDecorator()
        {
            // Adds a new CartItemsDecorator each time this method runs.
            CartItemsDecorator itemsDivider = new CartItemsDecorator(4, 0);
            RecyclerView.AddItemDecoration(itemsDivider);
        }

        private void InitResources()
        {
            // Font family, bold style and a size from a dimension resource; the color list
            // arguments are null.
            _documentNameSpan = new TextAppearanceSpan("@font/roboto_medium", Android.Graphics.TypefaceStyle.Bold, Resource.Dimension.font_size_cl3_m.GetIntDimen(), null, null);
        }

        #endregion
    }
}
