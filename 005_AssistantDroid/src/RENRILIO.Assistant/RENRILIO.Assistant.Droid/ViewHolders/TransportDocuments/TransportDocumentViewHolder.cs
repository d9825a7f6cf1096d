/*
 * Shows one transport document in a document list, on top of the shared document holder base.
 * InitView runs the base setup, finds the price, status and department views, and builds the
 * client name view in code inside the footer. CreateBindingSet adds status text and colour, price
 * and buyer name after the base bindings. The department view is looked up but is not bound here.
 */
using System;
using System.Linq.Expressions;
using Android.Content.Res;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Assistant.Converters;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.ViewModel.Documents.ContextActions;
using Assistant.ViewModel.TransportDocuments.Items;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Plugin.Color.Platforms.Android.Binding;
using Object = Java.Lang.Object;

namespace Assistant.Droid.ViewHolders.TransportDocuments;

public class TransportDocumentViewHolder : DocumentBindableViewHolderBase<DocumentItemEntity<ActionType>, TransportDocumentItemViewModel, ActionType>
{
    private TextView _priceTextView;
    private TextView _statusTextView;
    private TextView _departmentTextView;
    private TextView _clientNameTextView;

    public TransportDocumentViewHolder(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership)
    {
    }

    public TransportDocumentViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
    {
    }

    protected override void InitView(View itemView)
    {
        // Base setup runs first so the shared parts of the document row exist before this holder
        // adds its own views.
        base.InitView(itemView);
        
        _priceTextView = itemView.FindViewById<TextView>(Resource.Id.priceTextView);
        _statusTextView = itemView.FindViewById<TextView>(Resource.Id.statusTextView);
        _departmentTextView = itemView.FindViewById<TextView>(Resource.Id.departmentTextView);
        
        // The client name view is created in code rather than found, and it must exist before
        // CreateBindingSet binds it to BuyerName.
        InitClientNameTextView(itemView);
    }

    protected override void CreateBindingSet(MvvmCross.Binding.BindingContext.MvxFluentBindingDescriptionSet<BindableViewHolder<TransportDocumentItemViewModel>, TransportDocumentItemViewModel> itemSet)
    {
        // The base bindings are applied before the ones added below.
        base.CreateBindingSet(itemSet);
        
        // Status drives two bindings: its text comes through EnumToStringPresentationConverter,
        // and its background colour comes through EnumToColorConverter.
        itemSet.Bind(_statusTextView)
               .For(v => v.Text)
               .To(vm => vm.Status)
               .WithConversion<EnumToStringPresentationConverter>();
		itemSet.Bind(_statusTextView)
               .For(v => v.BindBackgroundColor())
               .To(vm => vm.Status)
               .WithConversion<EnumToColorConverter>();

		itemSet.Bind(_priceTextView)
               .For(v => v.Text)
               .To(vm => vm.TotalPriceStringPresentation);

		itemSet.Bind(_clientNameTextView)
               .To(vm => vm.BuyerName);
    }

	private void InitClientNameTextView(View itemView)
	{
		_clientNameTextView = new TextView(itemView.Context);
		
		var color = Resource.Color.renrilioDropDownItemRightTextColor.GetColor();
		_clientNameTextView.SetTextColor(ColorStateList.ValueOf(color));

		var textSize = Resource.Dimension.renrilioDropDownItemRightFontSize.GetIntDimen();
		// The Px unit makes SetTextSize use the value as raw pixels with no further scaling, so
		// GetIntDimen has to return pixels here.
		_clientNameTextView.SetTextSize(Android.Util.ComplexUnitType.Px, textSize);

		// The view is as wide as its container, so End gravity places the client name against the
		// container's end edge.
		_clientNameTextView.Gravity = GravityFlags.End;

		// The footer frame must exist in the item layout; the view is added with a full-width,
		// content-height layout.
		var container = itemView.FindViewById<FrameLayout>(Resource.Id.footerFrameLayout);
		var layoutParams = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 
		                                                ViewGroup.LayoutParams.WrapContent);
		container.AddView(_clientNameTextView, layoutParams);
	}
}
