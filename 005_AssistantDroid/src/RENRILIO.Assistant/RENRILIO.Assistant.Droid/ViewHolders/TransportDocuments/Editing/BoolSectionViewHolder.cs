/*
 * Shows one yes/no property row in the transport document editor. InitView looks up the title and
 * the checkbox, and CreateBindingSet binds them, so InitView has to run first or the bindings
 * would target null views.
 */
using System;
using System.Linq.Expressions;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Assistant.ViewModel.TransportDocuments.Editing.Items;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Object = Java.Lang.Object;

namespace Assistant.Droid.ViewHolders.TransportDocuments.Editing;

public class BoolSectionViewHolder : BindableViewHolder<BoolSectionPropertyItemViewModel>
{
    private TextView _titleTextView;
    private CheckBox _checkbox;

    public BoolSectionViewHolder(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership)
    {
    }

    public BoolSectionViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
    {
    }

    protected override void InitView(View itemView)
    {
        _titleTextView = itemView.FindViewById<TextView>(Resource.Id.titleTextView);
        _checkbox = itemView.FindViewById<CheckBox>(Resource.Id.checkBox);
    }

	protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<BoolSectionPropertyItemViewModel>, BoolSectionPropertyItemViewModel> itemSet)
	{
		// A tap anywhere on the row runs SelectCommand, so the whole row acts as the toggle
		// target, not just the checkbox.
		itemSet.Bind(ItemView).For(v => v.BindClick()).To(vm => vm.SelectCommand);
		itemSet.Bind(_titleTextView).To(vm => vm.Title);
        // No target property is named, so the checkbox uses its default binding property, fed from
        // IsSelected.
        itemSet.Bind(_checkbox).To(vm => vm.IsSelected);
	}
}
