/*
 * A base for cart rows built on mutable product entities. It adds a per-unit price label and a
 * stock-count label whose text color follows the stock state. InitView runs the base setup first,
 * then finds both labels and reads the two colors from resources. CreateBindingSet depends on
 * InitView having run, because it uses those labels and color fields.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;
using RENRILIO.UI.Platforms.Droid.Bindings.Extensions;
using RENRILIO.UI.Platforms.Droid.Converters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using System;
using Assistant.Data.Entities.Assortment.Goods.Product;
using Assistant.Droid.Bindings;
using Assistant.ViewModel.Abstract;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using static Android.Views.ViewGroup.LayoutParams;

namespace Assistant.Droid.ViewHolders.Abstract;

public abstract class QuantityDimensCartViewHolderBase<TItemViewModel> : MutableProductItemBaseViewHolder<MutableProductEntity, TItemViewModel> where TItemViewModel : QuantityDimensCartItemBaseViewModel
{
    private TextView _productPriceTextView;
    private TextView _productInStockCountTextView;

    /// <summary>
    /// Both colors are read once per holder in InitResources. Until then they hold the default
    /// Color value.
    /// </summary>
    private Color _inStockColor;
    private Color _outOfStockColor;

    protected QuantityDimensCartViewHolderBase(IntPtr handle, Android.Runtime.JniHandleOwnership ownership) : base(handle, ownership) { }
    protected QuantityDimensCartViewHolderBase(View itemView, IMvxAndroidBindingContext context) : base(itemView, context) { }

    protected override void InitView(View itemView)
    {
        base.InitView(itemView);

        _productPriceTextView = itemView.FindViewById<TextView>(Droid.Resource.Id.tvProductPricePerMeasureUnit);
        _productInStockCountTextView = itemView.FindViewById<TextView>(Droid.Resource.Id.tvProductCountInStock);

        // The colors must be loaded here, before CreateBindingSet passes them to the converter.
        InitResources();
    }

    protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<TItemViewModel>, TItemViewModel> itemSet)
    {
        base.CreateBindingSet(itemSet);

        itemSet.Bind(_productPriceTextView)
            .To(vm => vm.PricePerUnit);

        itemSet.Bind(_productInStockCountTextView)
            .To(vm => vm.RestQuantityStringPresentation);

        //colorize
        itemSet.Bind(_productInStockCountTextView)
            .For(v => v.BindTextColor())
            .To(vm => vm.IsInStock)
            .WithConversion<BoolToColorConverter>((_inStockColor, _outOfStockColor));
    }

    private void InitResources()
    {
        _inStockColor = Resource.Color.acc.GetColor();
        _outOfStockColor = Resource.Color.av_additional_6.GetColor();
    }
}
