/*
 * Hosts a view-model-backed bottom sheet dialog. OnCreateView inflates the shared
 * base_bottom_sheet shell with binding support and places the subclass layout, whose id comes in
 * through the constructor, into that shell's bottomSheetContent frame. It then lets the subclass
 * look up its views in InitView, and only after that builds the binding set for CreateBindings, so
 * bindings can use the fields InitView filled. Cancelling the dialog runs the view model's
 * CloseCommand.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.Material;
using RENRILIO.ViewModel;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;

namespace Assistant.Droid.Views.Fragments.Abstract
{
	public abstract class BaseBottomSheetFragment<TViewModel> : MvxBottomSheetDialogFragment<TViewModel>
		where TViewModel : PageViewModel
	{
		private int _layoutId;

		protected BaseBottomSheetFragment(int layoutId) : base()
		{
			_layoutId = layoutId;
		}

		/// <summary>
		/// Sends a back press or an outside tap through the view model's own close logic; nothing
		/// happens when ViewModel is not a PageViewModel.
		/// </summary>
		public override void OnCancel(IDialogInterface dialog)
		{
			var vm = ViewModel as PageViewModel;
			if (vm == null)
				return;

			vm.CloseCommand.Execute(null);
		}
		
		protected virtual void InitView(View view)
		{
			
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);

			// The view returned to Android is this shell, not the result of the base call above.
			var view = this.BindingInflate(Resource.Layout.base_bottom_sheet, null);
			
			InitBottomSheetContent(inflater, view);
			InitView(view);
			CreateFragmentBindingSet();

			return view;
		}

		protected virtual void CreateBindings(MvxFluentBindingDescriptionSet<IMvxFragmentView<TViewModel>, TViewModel> bindingSet)
		{}

		private void InitBottomSheetContent(LayoutInflater inflater, View view)
		{
			if (view == null)
				return;
			
			var content = view.FindViewById<FrameLayout>(Resource.Id.bottomSheetContent);
			var childView = inflater.Inflate(_layoutId, null);
			// If the shell has no bottomSheetContent frame, the child is inflated but never
			// attached.
			content?.AddView(childView, new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));
			Dialog?.Window?.SetSoftInputMode(SoftInput.AdjustResize);
		}

		private void CreateFragmentBindingSet()
		{
			// The using declaration disposes the set when the method ends, after CreateBindings
			// has added its descriptions.
			using var bindingSet = CreateBindingSet();
			
			CreateBindings(bindingSet);
		}
	}
}
