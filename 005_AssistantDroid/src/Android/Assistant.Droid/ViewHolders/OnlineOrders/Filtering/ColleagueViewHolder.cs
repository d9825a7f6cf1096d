/*
 * Binds a colleague entry in the online-order filter list to a ColleagueItemViewModel, showing
 * name, position, department and an at-work marker. As a SelectableBindableViewHolder it runs the
 * base CreateBindingSet before adding its own bindings, so whatever the base binds is kept.
 * InitView fills the view fields by resource id, and CreateBindingSet then binds them.
 */
using System;
using Android.Runtime;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Android.Views;
using Android.Widget;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.ViewModel.OnlineOrders.Filtering;
using FFImageLoading.Cross;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Binding.BindingContext;

namespace Assistant.Droid.ViewHolders.OnlineOrders.Filtering
{
	public class ColleagueViewHolder : SelectableBindableViewHolder<ColleagueItemViewModel>
	{
		private TextView _nameTextView;
		private MvxCachedImageView _profileImageView;
		private FrameLayout _isAtWorkView;
		private TextView _roleTextView;
		private TextView _departmentTextView;

		public ColleagueViewHolder(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership)
		{
		}

		public ColleagueViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
		{
		}

		protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<ColleagueItemViewModel>, ColleagueItemViewModel> itemSet)
		{
			// Keeping this call first leaves the inherited bindings in place; without it they
			// would not be created.
			base.CreateBindingSet(itemSet);

			// The at-work marker is shown while IsAtWork is true and hidden otherwise.
			itemSet.Bind(_isAtWorkView)
				.For(v => v.BindVisible())
				.To(vm => vm.IsAtWork);

			// The name text comes from Title; Position and Department go into their own text views
			// below.
			itemSet.Bind(_nameTextView)
				.For(v => v.Text)
				.To(vm => vm.Title);

			itemSet.Bind(_roleTextView)
				.For(v => v.Text)
				.To(vm => vm.Position);

			itemSet.Bind(_departmentTextView)
				.For(v => v.Text)
				.To(vm => vm.Department);
		}

		protected override void InitView(View itemView)
		{
			_profileImageView = itemView.FindViewById<MvxCachedImageView>(Resource.Id.profileImageView);
			_isAtWorkView = itemView.FindViewById<FrameLayout>(Resource.Id.isAtWorkView);
			_nameTextView = itemView.FindViewById<TextView>(Resource.Id.nameTextView);
			_roleTextView = itemView.FindViewById<TextView>(Resource.Id.roleTextView);
			_departmentTextView = itemView.FindViewById<TextView>(Resource.Id.departmentTextView);
		}
	}
}
