/*
 * Binds one onboarding page to its OnboardingItemViewModel: the picture comes from the ImageName
 * drawable name, and two views trigger the back and next commands. InitView fills the three view
 * fields by resource id, and CreateBindingSet binds those same fields, so it relies on the lookups
 * having run first.
 */
using System;
using Android.Runtime;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Android.Views;
using Android.Widget;
using Assistant.ViewModel.Onboarding;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Binding.BindingContext;

namespace Assistant.Droid.ViewHolders.Onboarding
{
	public class OnboardingItemViewHolder : BindableViewHolder<OnboardingItemViewModel>
	{
		private ImageView _layoutImageView;
		private View _backView;
		private View _nextView;

		public OnboardingItemViewHolder(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership)
		{
		}

		public OnboardingItemViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
		{
		}

		protected override void InitView(View itemView)
		{
			_layoutImageView = itemView.FindViewById<ImageView>(Resource.Id.layoutImageView);
			// Back and next are kept as plain View because only their clicks are bound.
			_backView = itemView.FindViewById(Resource.Id.backView);
			_nextView = itemView.FindViewById(Resource.Id.nextView);
		}

		protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<OnboardingItemViewModel>, OnboardingItemViewModel> bindingSet)
		{
			// BindDrawableName resolves the image from the resource name string in ImageName
			// rather than from an id.
			bindingSet.Bind(_layoutImageView)
				.For(v => v.BindDrawableName())
				.To(vm => vm.ImageName);

			bindingSet.Bind(_backView)
				.For(v => v.BindClick())
				.To(vm => vm.BackCommand);

			bindingSet.Bind(_nextView)
                .For(v => v.BindClick())
                .To(vm => vm.NextCommand);
		}
	}
}
