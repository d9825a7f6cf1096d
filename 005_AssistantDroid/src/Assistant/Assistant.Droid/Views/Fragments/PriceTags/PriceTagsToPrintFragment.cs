/*
 * Screen listing price tags queued for printing. InitView first lets the base class set up the
 * list, then finds the empty view, the print and apply-to-all buttons and the action bar controls.
 * CreateBindings then binds these to PriceTagsToPrintViewModel. When ItemsCollection is empty, the
 * empty view shows with a start-scan button and the remove-all button is hidden; otherwise the
 * reverse holds, because both are bound to the same IsEmpty value.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.ViewModel;
using Assistant.Droid.Adapters;
using Assistant.Droid.ViewHolders.PriceTags;
using Assistant.Droid.Views.Controls;
using Assistant.Droid.Views.Fragments.Abstract;
using Assistant.Extensions;
using Assistant.ViewModel.PriceTags;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Presenters.Attributes;

namespace Assistant.Droid.Views.Fragments.PriceTags
{
	/// <summary>
	/// Replaces the content of MoreFragment's containerFrameLayout instead of adding over it, and
	/// goes onto the back stack so that Back returns to the previous screen.
	/// </summary>
	[MvxFragmentPresentation(FragmentHostViewType = typeof(MoreFragment), FragmentContentId = Resource.Id.containerFrameLayout, AddToBackStack = true, AddFragment = false)]
	[Register(nameof(PriceTagsToPrintFragment))]
	public class PriceTagsToPrintFragment : RemovableItemsFragment<PriceTagsToPrintViewModel, MvxItemViewModel, PriceTagsToPrintItemViewModel>
	{
		#region -----------------  Nested members ---------------

		private ImageButton _backButton;
		private TextView _actionBarTitleTextView;
		private EmptyView _emptyView;
		private Button _sendToPrintButton;
		private Button _applyToAllButton;
		private ImageButton _removeAllButton;

		#endregion

		#region -----------------  Constructors  -----------------

		public PriceTagsToPrintFragment() : base(Resource.Layout.price_tags_to_print_fragment)
		{
		}

		#endregion

		#region -----------------  MvxFragment  ------------------

		/// <summary>
		/// Every field used here is assigned in InitView, and _emptyView.ActionButton is
		/// dereferenced directly. These bindings therefore throw if InitView has not run or if the
		/// layout has no emptyView id.
		/// </summary>
		protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxFragmentView<PriceTagsToPrintViewModel>, PriceTagsToPrintViewModel> bindingSet)
		{
			base.CreateBindings(bindingSet);

			bindingSet.Bind(_sendToPrintButton).To(vm => vm.SendToPrintCommand);
			bindingSet.Bind(_applyToAllButton).To(vm => vm.ApplySelectedFormatsToAllCommand);

			bindingSet.Bind(_emptyView)
				.For(v => v.BindVisible())
				.To(vm => vm.ItemsCollection.IsEmpty);

			bindingSet.Bind(_emptyView)
				.For(v => v.Title)
				.ToLocalizationId("ScanPriceTagsToPrintThemText");

			bindingSet.Bind(_emptyView.ActionButton)
				.For(v => v.BindText())
				.ToLocalizationId("EmptyStateStartScan");

			bindingSet.Bind(_emptyView.ActionButton)
				.To(vm => vm.StartScanCommand);
			
			// Items use a swipeable single-selection adapter with the price_tags_to_print_item
			// layout. The click binding below reads RecyclerView.Adapter only after this call.
			bindingSet.Bind(RecyclerView.BindItem<SwipeableSingleSelectionRecyclerAdapter<PriceTagsToPrintItemViewModel>, PriceTagsToPrintItemViewModel, PriceTagsToPrintViewHolder>(BindingContext, Resource.Layout.price_tags_to_print_item))
				.For(v => v.ItemsSource)
				.To(vm => vm.ItemsCollection);

			bindingSet.Bind(RecyclerView.Adapter)
				.For(v => v.ItemClick)
				.To(vm => vm.SelectItemCommand);
			
			bindingSet.Bind(_sendToPrintButton).For(v => v.BindText()).ToLocalizationId("ToPrintTitle");
			bindingSet.Bind(_applyToAllButton).For(v => v.BindText()).ToLocalizationId("ApplyToAllTitle");
			bindingSet.Bind(_backButton).For(v => v.BindClick()).To(vm => vm.CloseCommand);
			bindingSet.Bind(_removeAllButton).To(vm => vm.DeleteAllCommand);
			bindingSet.Bind(_removeAllButton).For(v => v.BindHidden()).To(vm => vm.ItemsCollection.IsEmpty);

			bindingSet.Bind(_actionBarTitleTextView)
				.For(v => v.BindText())
				.ToLocalizationId("DocumentTypePriceLabelText");
		}

		#endregion

		#region -----------------  Initialization  ---------------

		protected override void InitView()
		{
			base.InitView();

			InitEmptyView();
			InitButtons();
			InitSupportActionBar();
		}

		private void InitEmptyView()
		{
			_emptyView = View.FindViewById<EmptyView>(Resource.Id.emptyView);
		}

		private void InitButtons()
		{
			// The send-to-print button is found under the layout's orderPlaceButton id, not a
			// print-specific one.
			_sendToPrintButton = View.FindViewById<Button>(Resource.Id.orderPlaceButton);
			_applyToAllButton = View.FindViewById<Button>(Resource.Id.applyToAllButton);
		}

		private void InitSupportActionBar()
		{
			_backButton = View.FindViewById<ImageButton>(Resource.Id.backButton);
			_actionBarTitleTextView = View.FindViewById<TextView>(Resource.Id.supportActionBarTitleTextView);

			_removeAllButton = View.FindViewById<ImageButton>(Resource.Id.deleteAllButton);
		}

		#endregion
	}
}
