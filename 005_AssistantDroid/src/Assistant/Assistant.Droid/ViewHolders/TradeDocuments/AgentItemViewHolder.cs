/*
 * Shows one agent row in a searchable list. It adds an EDRPOU text view on top of what the
 * searchable base already finds and binds. The formatted EDRPOU goes through a converter that also
 * receives the highlight span, so matched search text can be styled. InitView must run before
 * CreateBindingSet, because the binding uses the field it sets.
 */
using System;
using System.Linq.Expressions;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.ViewModel.Documents.Agent;
using RENRILIO.UI.Platforms.Droid.Bindings;
using RENRILIO.UI.Platforms.Droid.Converters;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Assistant.Droid.ViewHolders.TradeDocuments;

public class AgentItemViewHolder : SearchableViewHolderBase<AgentItemViewModel>
{
	private TextView _edrpouTextView;

	public AgentItemViewHolder(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership)
	{
	}

	public AgentItemViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
	{
	}

	protected override void InitView(View itemView)
	{
		base.InitView(itemView);
		_edrpouTextView = itemView.FindViewById<TextView>(Resource.Id.edrpou);
	}

	protected override void CreateBindingSet(
		MvxFluentBindingDescriptionSet<BindableViewHolder<AgentItemViewModel>, AgentItemViewModel> itemSet)
	{
		base.CreateBindingSet(itemSet);
		// This uses BindTextFormatted rather than plain text, so the spannable output of the
		// converter keeps its styling.
		itemSet.Bind(_edrpouTextView)
			.For(v => v.BindTextFormatted())
			.To(vm => vm.FormattedEdrpou)
			.WithConversion<StringToSpannableStringConverter>(new Java.Lang.Object[] { HighlightedSearchTextAppearanceSpan });
	}
}
