/*
 * Shows one validation result as a pair of old and new value texts. InitView finds the two text
 * views and CreateBindingSet binds their Text to the view model's string presentations, so
 * InitView must run first.
 */
using System;
using System.Linq.Expressions;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Assistant.ViewModel.Product.Validation;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Object = Java.Lang.Object;

namespace Assistant.Droid.ViewHolders.Validating;

public class ValidationResultItemViewHolder : BindableViewHolder<ValidationResultItemBaseViewModel>
{
	private TextView _oldValueTextView;
	private TextView _newValueTextView;

	public ValidationResultItemViewHolder(IntPtr handle, Android.Runtime.JniHandleOwnership ownership) : base(handle, ownership)
	{
	}

	public ValidationResultItemViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
	{
		
	}

	protected override void InitView(View itemView)
	{
		_oldValueTextView = itemView.FindViewById<TextView>(Resource.Id.oldValueTextView);
		_newValueTextView = itemView.FindViewById<TextView>(Resource.Id.newValueTextView);
	}

	protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<ValidationResultItemBaseViewModel>, ValidationResultItemBaseViewModel> itemSet)
	{
		// Each text view shows a ready-made string from the view model, so no converter is used
		// here.
		itemSet.Bind(_oldValueTextView)
		       .For(v => v.Text)
		       .To(vm => vm.OldValueStingPresentation);
		
		itemSet.Bind(_newValueTextView)
		       .For(v => v.Text)
		       .To(vm => vm.NewValueStingPresentation);
	}
}
