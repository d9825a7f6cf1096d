/*
 * A base for scan-history list rows. InitView finds the thumbnail, title, code, price, stock and
 * badge views and sets up the badge list, and CreateBindingSet then binds each one to the item
 * view model. That order is required because every binding reads a property assigned in InitView.
 * Stock is shown by one of two labels, chosen by IsNotWeight: the rest-quantity label is visible
 * for non-weight items, and the weight label is hidden for them. The out-of-stock label is hidden
 * while IsInStock is true. Product badges appear in a nested horizontal recycler view, fed from
 * ProductBadges.
 */
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using RENRILIO.Extensions;
using RENRILIO.UI.Platforms.Droid.Adapters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using FFImageLoading.Cross;
using System;
using Assistant.Droid.Bindings;
using Assistant.Droid.Decorators;
using Assistant.ViewModel;
using Assistant.ViewModel.Scan.Items;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Assistant.Droid.ViewHolders.Abstract;

/// <summary>
/// Both constraints are needed: the localizable view model base, and the scan-history interface
/// whose members the bindings read.
/// </summary>
public abstract class ScanHistoryViewHolderBase<TItemViewModel> : BindableViewHolder<TItemViewModel>
    where TItemViewModel : RENRILIO.Localization.ViewModels.MvxLocalizableItemViewModel, IScanHistoryItemViewModel
{
    protected ScanHistoryViewHolderBase(IntPtr handle, Android.Runtime.JniHandleOwnership ownership) : base(handle, ownership) { }
    protected ScanHistoryViewHolderBase(View itemView, IMvxAndroidBindingContext context) : base(itemView, context) { }

    /// <summary>
    /// With private setters, InitView is the only place these views are assigned. The protected
    /// ones can still be read by derived holders.
    /// </summary>
    public MvxCachedImageView ProductImageView { get; private set; }
    public TextView ProductTitleTextView { get; private set; }
    public TextView ProductBarcodeTextView { get; private set; }
    protected TextView ProductPriceTextView { get; private set; }
    protected TextView ProductInStockCountTextView { get; private set; }
    protected TextView ProductCountTextView { get; private set; }
    protected TextView ProductOutOfStockTextView { get; private set; }
    protected TextView ProductPricePerTextView { get; private set; }
    protected MvxRecyclerView ProductBadgesRecyclerView { get; private set; }

    protected override void InitView(View itemView)
    {
        ProductImageView = itemView.FindViewById<MvxCachedImageView>(Resource.Id.ivProductThumb);
        ProductTitleTextView = itemView.FindViewById<TextView>(Resource.Id.tvProductTitle);
        ProductBarcodeTextView = itemView.FindViewById<TextView>(Resource.Id.tvProductBarcode);
        ProductPriceTextView = itemView.FindViewById<TextView>(Resource.Id.tvProductPrice);
        ProductPricePerTextView = itemView.FindViewById<TextView>(Resource.Id.tvProductPricePer);
        ProductInStockCountTextView = itemView.FindViewById<TextView>(Resource.Id.tvProductCountInStock);
        ProductCountTextView = itemView.FindViewById<TextView>(Resource.Id.tvProductCountNotWeight);
        ProductOutOfStockTextView = itemView.FindViewById<TextView>(Resource.Id.tvProductOutOfStock);
        ProductBadgesRecyclerView = itemView.FindViewById<MvxRecyclerView>(Resource.Id.rvProductBadges);

        // The layout manager and decoration are attached here, so they are in place before the
        // binding assigns ItemsSource.
        InitBadgesRecyclerView();
    }

    protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<TItemViewModel>, TItemViewModel> itemSet)
    {
        itemSet.Bind(ProductImageView)
            .For(v => v.BindProductImageWithPlaceholder())
            .To(vm => vm.Entity);

        itemSet.Bind(ProductTitleTextView)
            .For(v => v.BindText())
            .To(vm => vm.Title);

        itemSet.Bind(ProductBarcodeTextView)
            .For(v => v.BindText())
            .To(vm => vm.VendorCode);

        itemSet.Bind(ProductPriceTextView)
            .For(v => v.BindText())
            .To(vm => vm.Price);

        itemSet.Bind(ProductPricePerTextView)
            .For(v => v.Text)
            .To(vm => vm.CurrencyPerQuantityType);

        itemSet.Bind(ProductInStockCountTextView)
            .For(v => v.BindText())
            .To(vm => vm.RestQuantityStringPresentation);

        // IsNotWeight drives two views in opposite directions. It makes this label visible, and it
        // hides ProductCountTextView further down. Non-weight items show the rest quantity here,
        // and weighted items show the weight rest quantity instead.
        itemSet.Bind(ProductInStockCountTextView)
            .For(v => v.BindVisible())
            .To(vm => vm.IsNotWeight);

        itemSet.Bind(ProductOutOfStockTextView)
            .For(v => v.BindText())
            .To(vm => vm.OutOfStockStringPresentation);

        // The label is hidden while IsInStock is true, so it appears only for items that are out
        // of stock.
        itemSet.Bind(ProductOutOfStockTextView)
            .For(v => v.BindHidden())
            .To(vm => vm.IsInStock);

        itemSet.Bind(ProductCountTextView)
            .For(v => v.BindHidden())
            .To(vm => vm.IsNotWeight);

        itemSet.Bind(ProductCountTextView)
            .To(vm => vm.WeightRestQuantityStringPresentation);

        // BindItem builds the badge adapter with BadgeItemViewHolder and the item_badge layout,
        // using this holder's BindingContext. ProductBadges then becomes its ItemsSource.
        itemSet
            .Bind(ProductBadgesRecyclerView.BindItem<RecyclerViewBindableAdapter, BadgeItemViewModel, BadgeItemViewHolder>(BindingContext, Resource.Layout.item_badge))
            .For(v => v.ItemsSource)
            .To(vm => vm.ProductBadges);
    }

    private void InitBadgesRecyclerView()
    {
        // With a horizontal orientation and ReverseLayout set, the first badge sits at the end
        // edge and later badges extend back toward the start.
        var badgesLayoutManager = new MvxGuardedLinearLayoutManager(ProductBadgesRecyclerView.Context) { Orientation = LinearLayoutManager.Horizontal, ReverseLayout = true };

        // HasFixedSize lets RecyclerView skip re-measuring itself when the badge list content
        // changes.
        ProductBadgesRecyclerView.HasFixedSize = true;
        ProductBadgesRecyclerView.SetLayoutManager(badgesLayoutManager);

        // Only the first of the four decoration values is nonzero. It comes from the badge spacing
        // dimension resource.
        var dividerDecorationDrawable = new RecyclerItemDecoration(Resource.Dimension.product_card_item_product_badges_letter_spacing.GetIntDimen(), 0, 0, 0);
        ProductBadgesRecyclerView.AddItemDecoration(dividerDecorationDrawable);
    }
}
