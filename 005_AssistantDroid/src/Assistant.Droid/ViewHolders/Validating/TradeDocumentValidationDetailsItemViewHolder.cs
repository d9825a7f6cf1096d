/*
 * Product row for trade document validation. Below the product content provided by
 * MutableProductItemBaseViewHolder, it lists the item's validation results in a nested recycler
 * view. InitBottomContentView finds that nested list. After the base bindings, CreateBindingSet
 * attaches a multi-type adapter to it and binds its items to ItemsCollection.
 */
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Assistant.Data.Entities.Assortment.Goods.Product;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.ViewModel.Documents.Validating;
using Assistant.ViewModel.Product.Validation;
using RENRILIO.UI.Platforms.Droid.Adapters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvxRecyclerView = MvvmCross.DroidX.RecyclerView.MvxRecyclerView;

namespace Assistant.Droid.ViewHolders.Validating
{
    public class TradeDocumentValidationDetailsItemViewHolder : MutableProductItemBaseViewHolder<MutableProductEntity, TradeDocumentValidationDetailsItemViewModel>
    {
        private MvxRecyclerView _recyclerView;

        public TradeDocumentValidationDetailsItemViewHolder(System.IntPtr handle, JniHandleOwnership ownership)
            : base(handle, ownership)
        { }

        public TradeDocumentValidationDetailsItemViewHolder(View itemView, IMvxAndroidBindingContext context)
            : base(itemView, context)
        { }

        /// <summary>
        /// Overrides the base hook for the lower part of the row; only the nested recycler view is
        /// looked up here.
        /// </summary>
        protected override void InitBottomContentView(View itemView)
        {
            _recyclerView = itemView.FindViewById<MvxRecyclerView>(Resource.Id.recyclerView);
        }

        protected override void CreateBindingSet(MvvmCross.Binding.BindingContext.MvxFluentBindingDescriptionSet<RENRILIO.UI.Platforms.Droid.ViewHolders.BindableViewHolder<TradeDocumentValidationDetailsItemViewModel>, TradeDocumentValidationDetailsItemViewModel> itemSet)
        {
            base.CreateBindingSet(itemSet);

            // Each result view model type maps to its own layout: out of stock, price changed,
            // quantity changed and IsEkd. One ValidationResultItemViewHolder type serves all four.
            // This holder's BindingContext is passed into the nested adapter setup.
            itemSet
                .Bind(_recyclerView
                    .BindMultiItems<RecyclerViewBindableAdapter, OutOfStockValidationResultItemViewModel, ValidationResultItemViewHolder>(
                        BindingContext,
                        Resource.Layout.listitem_item_out_of_stock_validation_result)
                    .BindItem<PriceChangedValidationResultItemViewModel, ValidationResultItemViewHolder>(
                        Resource.Layout.listitem_item_price_validation_result)
                    .BindItem<QuantityChangedValidationResultItemViewModel, ValidationResultItemViewHolder>(
                        Resource.Layout.listitem_item_quantity_validation_result)
                    .BindItem<IsEkdValidationResultItemViewModel, ValidationResultItemViewHolder>(
                        Resource.Layout.listitem_item_ekd_validation_result))
                    .For(v => v.ItemsSource)
                    .To(vm => vm.ItemsCollection);
        }
    }
}
