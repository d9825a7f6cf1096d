/*
 * Binds a section header in the online order preview list, showing the SectionItemViewModel Title
 * in a single text view that InitView finds by resource id before CreateBindingSet binds it.
 */
using System;
using Android.Runtime;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Android.Views;
using Android.Widget;
using Assistant.ViewModel.OnlineOrders.Preview.Items;
using MvvmCross.Binding.BindingContext;

namespace Assistant.Droid.ViewHolders.OnlineOrders.Preview
{
	public class ProductHeaderItemViewHolder : BindableViewHolder<SectionItemViewModel>
	{
		private TextView _titleTextView;

		public ProductHeaderItemViewHolder(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership)
		{
		}

		public ProductHeaderItemViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
		{
		}

		protected override void InitView(View itemView)
		{
			_titleTextView = itemView.FindViewById<TextView>(Resource.Id.titleTextView);
		}

		protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<SectionItemViewModel>, SectionItemViewModel> itemSet)
		{
			// With no target property given, the TextView's default binding target receives Title.
			itemSet.Bind(_titleTextView)
				.To(vm => vm.Title);
		}
	}
}
