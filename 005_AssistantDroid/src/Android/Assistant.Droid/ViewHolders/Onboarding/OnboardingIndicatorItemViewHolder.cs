/*
 * Shows one onboarding page indicator, making its selected marker visible only while the bound
 * OnboardingItemViewModel reports IsSelected. InitView looks up the marker view and
 * CreateBindingSet binds that same field, so the lookup must have run before the binding set is
 * built.
 */
using System;
using Android.Runtime;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Android.Views;
using Android.Widget;
using Assistant.ViewModel.Onboarding;
using MvvmCross.Binding.BindingContext;

namespace Assistant.Droid.ViewHolders.Onboarding
{
	public class OnboardingIndicatorItemViewHolder : BindableViewHolder<OnboardingItemViewModel>
	{
		private FrameLayout _selectedIndicatorView;

		public OnboardingIndicatorItemViewHolder(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership)
		{
		}

		public OnboardingIndicatorItemViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
		{
		}

		protected override void InitView(View itemView)
		{
			_selectedIndicatorView = itemView.FindViewById<FrameLayout>(Resource.Id.selectedIndicatorView);
		}

		protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<OnboardingItemViewModel>, OnboardingItemViewModel> bindingSet)
		{
			// BindVisible follows the bool, so the marker appears when IsSelected is true and
			// hides when it is false.
			bindingSet.Bind(_selectedIndicatorView)
				.For(v => v.BindVisible())
				.To(vm => vm.IsSelected);
		}
	}
}
