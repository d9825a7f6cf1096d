/*
 * Renders a note row of an order preview. The note text comes from NoteItemViewModel, and its
 * IsCritical flag switches both the background tint and the text color between two fixed colors.
 */
using Android.Views;
using Android.Widget;
using Assistant.ViewModel.OnlineOrders.Preview.Items;
using RENRILIO.UI.Platforms.Droid.Bindings.Extensions;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;

using static Assistant.Droid.Bindings.BindingExtensions;
using static Assistant.Extensions.BindingDescriptionExtensions;
using static RENRILIO.UI.Platforms.Droid.Extensions.IntExtensions;

namespace Assistant.Droid.ViewHolders.OnlineOrders.Preview {

	public class NoteItemViewHolder : BindableViewHolder<NoteItemViewModel> {

		private TextView _noteTextView;

		public NoteItemViewHolder(IntPtr handle, Android.Runtime.JniHandleOwnership ownership) :
			base(handle, ownership) { }

		public NoteItemViewHolder(View itemView, IMvxAndroidBindingContext context) :
			base(itemView, context) { }

		#region Methods

		protected override void InitView(View itemView) {
			_noteTextView = itemView.FindViewById<TextView>(Resource.Id.text_view);
		}

		protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<NoteItemViewModel>,
			NoteItemViewModel> itemSet) {
			itemSet.Bind(_noteTextView).To(vm => vm.Note);
			// The colors are resolved from resources with GetColor when the binding set is built.
			// WithBoolConversion then picks one of the two for the current IsCritical value.
			itemSet.Bind(_noteTextView)
				.For(v => v.BindBackgroundTint())
				.To(vm => vm.IsCritical)
				.WithBoolConversion(Resource.Color.gray_500.GetColor(), Resource.Color.red_100.GetColor());
			// The text color follows the same flag, so white pairs with the gray tint and black
			// with the red tint, matching the order in which they are given.
			itemSet.Bind(_noteTextView)
				.For(v => v.BindTextColor())
				.To(vm => vm.IsCritical)
				.WithBoolConversion(Resource.Color.white.GetColor(), Resource.Color.black.GetColor());
		}
		#endregion
	}
}
