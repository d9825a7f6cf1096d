/*
 * Shows one comment entry of an order preview as a row with a title, the comment text and an edit
 * button, all bound to an EditableCommentItemViewModel. InitView looks up the three child views,
 * and CreateBindingSet binds those fields, so the views must be found before the bindings are
 * built.
 */
using Android.Views;
using Android.Widget;
using Assistant.ViewModel.OnlineOrders.Preview.Items;
using RENRILIO.UI.Platforms.Droid.Bindings.Extensions;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;

using static Assistant.Extensions.BindingDescriptionExtensions;

namespace Assistant.Droid.ViewHolders.OnlineOrders.Preview {

	public class EditableCommentItemViewHolder : BindableViewHolder<EditableCommentItemViewModel> {

		private TextView _titleTextView;
		private TextView _commentTextView;
		private ImageView _editButton;

		public EditableCommentItemViewHolder(IntPtr handle, Android.Runtime.JniHandleOwnership ownership) :
			base(handle, ownership) { }

		public EditableCommentItemViewHolder(View itemView, IMvxAndroidBindingContext context) :
			base(itemView, context) { }

		#region Methods

		protected override void InitView(View itemView) {
			_titleTextView = itemView.FindViewById<TextView>(Resource.Id.title);
			_commentTextView = itemView.FindViewById<TextView>(Resource.Id.text_view);
			_editButton = itemView.FindViewById<ImageView>(Resource.Id.btn_document_edit);
		}

		protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<EditableCommentItemViewModel>,
			EditableCommentItemViewModel> itemSet) {
			itemSet.Bind(_titleTextView).To(vm => vm.Title);
			itemSet.Bind(_commentTextView).To(vm => vm.Comment);
			// The comment text view is tied to IsEmptyComment through the hidden binding, so an
			// empty comment leaves only the title and the button.
			itemSet.Bind(_commentTextView).For(v => v.BindHidden()).To(vm => vm.IsEmptyComment);
			itemSet.Bind(_editButton)
				.For(v => v.BindVisible())
				.To(vm => vm.IsEditingEnabled);
			// The same IsEmptyComment flag also picks the button icon: WithBoolConversion maps it
			// to one of the two drawable ids given.
			itemSet.Bind(_editButton)
				.For(v => v.BindDrawableId())
				.To(vm => vm.IsEmptyComment)
				.WithBoolConversion(Resource.Drawable.None_Comment, Resource.Drawable.Editor);
			// No For target is named here, so the command goes through the image view's default
			// binding.
			itemSet.Bind(_editButton).To(vm => vm.ShowCommentEditFormCommand);
		}
		#endregion
	}
}
