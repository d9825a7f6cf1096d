/*
 * List row for a trade document: DocumentBindableViewHolderBase supplies the common document row,
 * and this holder adds a total price and a status badge. Status is bound twice: through
 * EnumToStringPresentationConverter for the text and through EnumToColorConverter for the
 * background. The badge's label and colour therefore always come from the same value. Both
 * overrides call the base first, so its lookups and bindings are in place before the extra views
 * are added.
 */
using Android.Runtime;
using Android.Widget;
using Assistant.Converters;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.Extensions;
using Assistant.ViewModel.Documents;
using Assistant.ViewModel.Documents.ContextActions;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Plugin.Color.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;
using System.Linq.Expressions;
using EnumToStringPresentationConverter = Assistant.Converters.EnumToStringPresentationConverter;
using TextView = Android.Widget.TextView;
using View = Android.Views.View;

namespace Assistant.Droid.ViewHolders.TradeDocuments
{
  public class TradeDocumentViewHolder : DocumentBindableViewHolderBase<DocumentItemEntity<ActionType>, TradeDocumentItemBaseViewModel, ActionType>
  {
    private TextView _priceTextView;
    private TextView _statusTextView;

    public TradeDocumentViewHolder(IntPtr handle, JniHandleOwnership ownership)
      : base(handle, ownership)
    {
    }

    public TradeDocumentViewHolder(View itemView, IMvxAndroidBindingContext context)
      : base(itemView, context)
    {
    }

    protected override void InitView(View itemView)
    {
      base.InitView(itemView);
      // The total price goes into the view with id valueTextView.
      _priceTextView = itemView.FindViewById<TextView>(Resource.Id.valueTextView);
      _statusTextView = itemView.FindViewById<TextView>(Resource.Id.statusTextView);
    }

    protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<RENRILIO.UI.Platforms.Droid.ViewHolders.BindableViewHolder<TradeDocumentItemBaseViewModel>, TradeDocumentItemBaseViewModel> itemSet)
    {
      base.CreateBindingSet(itemSet);
      itemSet.Bind(_statusTextView).For(v => v.Text).To(vm => vm.Status).WithConversion<EnumToStringPresentationConverter>();
      itemSet.Bind(_statusTextView).For(v => v.BindBackgroundColor()).To(vm => vm.Status).WithConversion<EnumToColorConverter>();
      // TotalPriceStringPresentation is already text, so this binding needs no converter.
      itemSet.Bind(_priceTextView).To(vm => vm.TotalPriceStringPresentation);
    }
  }
}
