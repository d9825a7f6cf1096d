/*
 * Binds one virtual store row of an online order preview to a VirtualStoreItemViewModel: the name
 * in a text view and the quantity in an EditQuantityView. The bindings target that control's own
 * field and buttons, so InitView must have found it before CreateBindingSet reads its members.
 */
using System;
using Android.Runtime;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Android.Views;
using Android.Widget;
using Assistant.Droid.Views.Controls;
using Assistant.ViewModel.OnlineOrders.Preview.Items;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Binding.BindingContext;

namespace Assistant.Droid.ViewHolders.OnlineOrders.Preview
{
	public class VirtualStoreViewHolder : BindableViewHolder<VirtualStoreItemViewModel>
	{
		private TextView _titleTextView;
		private EditQuantityView _editQuantityView;

		public VirtualStoreViewHolder(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership)
		{
		}

		public VirtualStoreViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
		{
		}

		protected override void InitView(View itemView)
		{
			_titleTextView = itemView.FindViewById<TextView>(Resource.Id.titleTextView);
			_editQuantityView = itemView.FindViewById<EditQuantityView>(Resource.Id.editQuantityView);
		}

		protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<VirtualStoreItemViewModel>, VirtualStoreItemViewModel> itemSet)
		{
			itemSet.Bind(_titleTextView)
				.To(vm => vm.Name);

			// BindText links the quantity field's text with Quantity; the increase and decrease
			// buttons below are bound to their commands with no target property named.
			itemSet.Bind(_editQuantityView.QuantityField)
				.For(v => v.BindText())
				.To(vm => vm.Quantity);

			itemSet.Bind(_editQuantityView.IncreaseButton)
				.To(vm => vm.IncreaseQuantityCommand);

			itemSet.Bind(_editQuantityView.DecreaseButton)
				.To(vm => vm.DecreaseQuantityCommand);

			// IsIntegerUnitsProduct sets the control's IsIntegerField flag.
			itemSet.Bind(_editQuantityView)
				.For(v => v.IsIntegerField)
				.To(vm => vm.IsIntegerUnitsProduct);
		}
	}
}
