/*
 * Shows one category entry on the transport document creation screen, with a title, a subtitle and
 * a tap action. InitView finds the two text views, and CreateBindingSet binds them and the whole
 * row to the category view model. The lookups must run before the bindings, or the bindings would
 * get null views.
 */
using System;
using System.Linq.Expressions;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using Assistant.Droid.Adapters;
using Assistant.Droid.Decorators;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.ViewModel.Documents.ContextActions;
using Assistant.ViewModel.TransportDocuments.Creating.Items;
using Assistant.ViewModel.TransportDocuments.Editing.Items;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Object = Java.Lang.Object;

namespace Assistant.Droid.ViewHolders.TransportDocuments;

public class TransportDocumentCreateSectionViewHolder : BindableViewHolder<TransportDocumentCategoryItemViewModel>
{
	private TextView _titleTextView;
	private TextView _subtitleTextView;

	public TransportDocumentCreateSectionViewHolder(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership)
	{
	}

	public TransportDocumentCreateSectionViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
	{
		
	}

	protected override void InitView(View itemView)
	{
		_titleTextView = itemView.FindViewById<TextView>(Resource.Id.titleTextView);
		_subtitleTextView = itemView.FindViewById<TextView>(Resource.Id.subTitleTextView);
	}

	protected override void CreateBindingSet(MvvmCross.Binding.BindingContext.MvxFluentBindingDescriptionSet<BindableViewHolder<TransportDocumentCategoryItemViewModel>, TransportDocumentCategoryItemViewModel> itemSet)
	{
		// The click is bound on ItemView, so a tap anywhere in the row runs EditCommand.
		itemSet.Bind(ItemView)
		       .For(v => v.BindClick())
		       .To(vm => vm.EditCommand);
		
		itemSet.Bind(_titleTextView)
		       .To(vm => vm.Title);
		
		// The subtitle view shows Description from the view model.
		itemSet.Bind(_subtitleTextView)
		       .To(vm => vm.Description);
	}
}
