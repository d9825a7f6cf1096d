/*
 * Shows the filled payment section of a transport document being created: a localized title, the
 * chosen payment method and payment type, and a container that starts editing when tapped.
 * InitView caches the four views and CreateBindingSet then binds them, so the lookups must come
 * first.
 */
using System;
using System.Linq.Expressions;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Assistant.Extensions;
using Assistant.Resources;
using Assistant.ViewModel.TransportDocuments.Creating.Items.FilledSections;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Assistant.Droid.ViewHolders.TransportDocuments.Creating.FilledSections
{
	public class FilledPaymentCategoryViewHolder : BindableViewHolder<FilledPaymentCategoryItemViewModel>
	{
		private TextView _titleTextView;
		private TextView _paymentMethodTextView;
		private TextView _paymentTypeTextView;
		private ViewGroup _categoryContainer;

		public FilledPaymentCategoryViewHolder(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership)
		{
		}

		public FilledPaymentCategoryViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView,
			context)
		{
		}

		protected override void InitView(View itemView)
		{
			_titleTextView = itemView.FindViewById<TextView>(Resource.Id.titleTextView);
			_paymentMethodTextView = itemView.FindViewById<TextView>(Resource.Id.paymentMethodTextView);
			_paymentTypeTextView = itemView.FindViewById<TextView>(Resource.Id.paymentTypeTextView);
			_categoryContainer = itemView.FindViewById<ViewGroup>(Resource.Id.categoryContainer);
		}

		protected override void CreateBindingSet(
			MvxFluentBindingDescriptionSet<BindableViewHolder<FilledPaymentCategoryItemViewModel>,
				FilledPaymentCategoryItemViewModel> itemSet)
		{
			// The title comes from a localization id, not from the view model, so it stays the
			// same whatever payment is chosen.
			itemSet.Bind(_titleTextView).ToLocalizationId(nameof(Strings.TransportCostOfServicesTitle));
			// The click is bound on the whole container, so a tap anywhere in the section runs the
			// view model's EditCommand.
			itemSet.Bind(_categoryContainer).For(v => v.BindClick()).To(vm => vm.EditCommand);
			itemSet.Bind(_paymentMethodTextView).To(vm => vm.PaymentMethod);
			itemSet.Bind(_paymentTypeTextView).To(vm => vm.PaymentType);
		}
	}
}
