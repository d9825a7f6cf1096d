/*
 * Hosts a horizontal, snapping carousel of barcodes inside one preview row and tracks which page
 * is showing. InitView prepares the indicator colors first, then sets up the RecyclerView with its
 * layout manager, page indicator decoration and pager snap helper. CreateBindingSet fills the
 * carousel through a nested adapter that creates an OnlineDocumentBarcodeItemViewHolder for each
 * item in Barcodes. When a snap settles, the helper's callback sets PageIndex, which scrolls to
 * that item, stores the index and raises PageIndexChanged.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Assistant.Droid.Decorators;
using Assistant.Droid.LayoutManagers;
using Assistant.ViewModel.OnlineOrders.Preview.Items;
using RENRILIO.UI.Platforms.Droid.Adapters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.Utilities;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Extensions;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;

using static Assistant.Extensions.BindingDescriptionExtensions;
using static RENRILIO.UI.Platforms.Droid.Extensions.IntExtensions;
using RENRILIO.Extensions;

namespace Assistant.Droid.ViewHolders.OnlineOrders.Preview {

	public class OnlineDocumentBarcodesItemViewHolder : BindableViewHolder<OnlineDocumentBarcodesItemViewModel> {

		private Color _indicatorColorActive;
		private Color _indicatorColorInactive;

		private int _pageIndex;
		private MvxRecyclerView _recyclerView;

		public event EventHandler PageIndexChanged;

		#region Properties

		/// <summary>
		/// Setting an equal value does nothing, so no scroll or event follows. A negative value
		/// scrolls to item 0 but is stored as given. The event is raised after the store, so
		/// handlers read the new index.
		/// </summary>
		public int PageIndex {
			get => _pageIndex;
			set {
				if (_pageIndex == value) {
					return;
				}
				_recyclerView.SmoothScrollToPosition(Math.Max(value, 0));
				_pageIndex = value;
				PageIndexChanged.Raise(this);
			}
		}
		#endregion

		public OnlineDocumentBarcodesItemViewHolder(IntPtr handle, Android.Runtime.JniHandleOwnership ownership) :
			base(handle, ownership) { }

		public OnlineDocumentBarcodesItemViewHolder(View itemView, IMvxAndroidBindingContext context) :
			base(itemView, context) { }

		#region Methods

		protected override void InitView(View itemView) {
			// The colors come first because AddPageIndicator passes them to the decoration.
			InitColors();
			InitRecyclerView(itemView);
		}

		protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<OnlineDocumentBarcodesItemViewModel>,
			OnlineDocumentBarcodesItemViewModel> itemSet) {

			itemSet.Bind(_recyclerView.BindItem<RecyclerViewBindableAdapter, OnlineDocumentBarcodeItemViewModel,
				OnlineDocumentBarcodeItemViewHolder>(BindingContext, Resource.Layout.viewholder_preview_doc_barcode))
				.For(v => v.ItemsSource)
				.To(vm => vm.Barcodes);
		}

		private void InitRecyclerView(View itemView) {
			_recyclerView = itemView.FindViewById<MvxRecyclerView>(Resource.Id.recycler_view);
			SetLayoutManager(_recyclerView);
			AddPageIndicator();
			AttachSnap();
		}

		private void AttachSnap() {
			new RenrilioPagerSnapHelper(OnScrolledToPosition).AttachToRecyclerView(_recyclerView);
		}

		private void AddPageIndicator() {
			var divider = new PagerIndicatorDecoration(_indicatorColorActive,
				_indicatorColorInactive, Resource.Dimension.space_1, Resource.Dimension.space_2,
				Resource.Dimension.space_3) { MinLimitToDraw = 2 };
			_recyclerView.AddItemDecoration(divider);
		}

		private void SetLayoutManager(MvxRecyclerView recyclerView) {
			// Orientation 0 is horizontal, and reverse layout is off.
			var layoutManager = new DisabledItemsAnimationLinearLayoutManager(recyclerView?.Context, 0, false);
			_recyclerView.SetLayoutManager(layoutManager);
		}

		private void OnScrolledToPosition(int position) {

			// Positions at or past the item count are dropped: with 3 barcodes, position 3 is
			// ignored while position 1 becomes PageIndex 1. With no adapter, the lifted comparison
			// against null is false, so the position is kept.
			if (position >= _recyclerView.Adapter?.ItemsSource.Count()) {
				return;
			}
			PageIndex = position;
		}

		private void InitColors() {
			_indicatorColorActive = Resource.Color.brand_primary.GetColor();
			_indicatorColorInactive = Resource.Color.orange_200.GetColor();
		}
		#endregion
	}
}
