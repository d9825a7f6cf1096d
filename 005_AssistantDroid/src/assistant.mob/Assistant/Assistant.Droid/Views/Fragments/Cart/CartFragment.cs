/*
 * Runs the cart tab. Cart items show in a recycler, and each item's layout and view holder are
 * chosen by its view model type: one, two or three quantity dimensions. Items can be removed by
 * swiping left, the list has pull-to-refresh, an empty state offers a scan action, and a summary
 * panel holds the total price and checkout. A count badge sits on the host activity's tab strip.
 * CreateBindings reads every field that InitView fills, so InitView has to run first. The badge
 * belongs to the parent activity's TabLayout, not to this fragment's view.
 */
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Assistant.Droid.Adapters;
using Assistant.Droid.Bindings;
using Assistant.Droid.Callbacks;
using Assistant.Droid.Decorators;
using Assistant.Droid.Extensions;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.Droid.ViewHolders.Cart;
using Assistant.Droid.Views.Controls;
using Assistant.Droid.Views.Fragments.Abstract;
using Assistant.Extensions;
using Assistant.ViewModel;
using Assistant.ViewModel.Cart;
using Assistant.ViewModel.Cart.CartItem;
using AndroidX.RecyclerView.Widget;
using RENRILIO.UI.Platforms.Droid.Extensions;
using Google.Android.Material.Badge;
using Google.Android.Material.Tabs;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView.ItemTemplates;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using RENRILIO.Converters;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.DroidX;
using Assistant.ViewModel.Abstract;

namespace Assistant.Droid.Views.Fragments.Cart
{
	/// <summary>
	/// Presented as a cacheable tab in the activity hosting TabsRootViewModel, using these
	/// tab-layout and view-pager ids. Title carries the resource name of the string, not the text.
	/// </summary>
	[MvxTabLayoutPresentation(
		TabLayoutResourceId = Resource.Id.tab_layout,
		ViewPagerResourceId = Resource.Id.viewpager_fragment_container,
		Title = nameof(Resource.String.CartText),
		ActivityHostViewModelType = typeof(TabsRootViewModel),
		Tag = nameof(CartFragment),
		ViewModelType = typeof(CartViewModel),
		ViewType = typeof(CartFragment),
		IsCacheableFragment = true,
		AddFragment = true)]
	[Register(nameof(CartFragment))]
	public class CartFragment : RemovableItemsFragment<CartViewModel, QuantityDimensCartItemBaseViewModel, QuantityDimensCartItemBaseViewModel>
	{
		private EmptyView _emptyView;
		private TextView _totalPricePlaceholderTextView;
		private TextView _totalPriceTextView;
		private Button _checkoutButton;
		private MvxSwipeRefreshLayout _swipeRefreshLayout;
		private TextView _actionBarTitleTextView;
		private ImageButton _removeAllButton;
		private ImageButton _buyerProfileImageButton;

		private BadgeDrawable _badge;
		private View _cartSummaryView;

		public CartFragment() : base(Resource.Layout.fragment_cart)
		{
			
		}

		/// <summary>
		/// Gives the base class the cart_summary panel id as its snackbar layout.
		/// </summary>
		protected override int SnackbarLayoutId => Resource.Id.cart_summary;
		
		protected override SwipeToDeleteCallback<QuantityDimensCartItemBaseViewModel> GetSwipeToDeleteCallback()
		{
			// Passes 0 and ItemTouchHelper.Left to the swipe callback; by ItemTouchHelper's
			// drag-then-swipe argument order, that means no dragging and leftward swipes only.
			return new SwipeToDeleteCallback<QuantityDimensCartItemBaseViewModel>(0, ItemTouchHelper.Left);
		}

		protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxFragmentView<CartViewModel>, CartViewModel> bindingSet)
		{
			base.CreateBindings(bindingSet);

			// The empty view and the summary panel both follow ItemsCollection.IsEmpty, one
			// through BindVisible and the other through BindHidden, so they switch opposite to
			// each other.
			bindingSet.Bind(_emptyView).For(v => v.BindVisible()).To(vm => vm.ItemsCollection.IsEmpty);
			bindingSet.Bind(_emptyView).For(v => v.Title).ToLocalizationId("CartEmptyScreenTitle");
			bindingSet.Bind(_emptyView.ActionButton).For(v => v.BindText()).ToLocalizationId("EmptyStateStartScan");
			bindingSet.Bind(_emptyView.ActionButton).To(vm => vm.StartScanCommand);

			bindingSet.Bind(RecyclerView).For(v => v.ItemClick).To(vm => vm.SelectItemCommand);
			// Registers one layout and view holder per item view model type, starting with the
			// one-dimension type and adding the two- and three-dimension types. The adapter's
			// element type is the shared base view model.
			bindingSet.Bind(((MvxRecyclerView)RecyclerView)
					.BindMultiItems<SwipeableSingleSelectionRecyclerAdapter<QuantityDimensCartItemBaseViewModel>, OneQuantityDimensCartItemViewModel, OneQuantityDimensCartViewHolder>(BindingContext, Resource.Layout.item_cart_one_quantity_dimens)
					.BindItem<TwoQuantityDimensCartItemViewModel, TwoQuantityDimensCartViewHolder>(Resource.Layout.item_cart_two_quantity_dimens)
					.BindItem<ThreeQuantityDimensCartItemViewModel, ThreeQuantityDimensCartViewHolder>(Resource.Layout.item_cart_three_quantity_dimens))
				.For(v => v.ItemsSource).To(vm => vm.ItemsCollection);
			bindingSet.Bind(_swipeRefreshLayout).For(v => v.RefreshCommand).To(vm => vm.RefreshCommand);
			// Refreshing mirrors RefreshCommand.IsExecuting, so the spinner stops when the command
			// finishes rather than being cleared by hand.
			bindingSet.Bind(_swipeRefreshLayout).For(v => v.Refreshing).To(vm => vm.RefreshCommand.IsExecuting);

			bindingSet.Bind(_totalPriceTextView).To(vm => vm.TotalPrice);
			bindingSet.Bind(_totalPricePlaceholderTextView).ToLocalizationId("PriceToPay");
			bindingSet.Bind(_checkoutButton).To(vm => vm.CheckoutCommand);
			bindingSet.Bind(_checkoutButton).For(v => v.BindText()).ToLocalizationId("NextTitle");

			bindingSet.Bind(_cartSummaryView).For(v => v.BindHidden()).To(vm => vm.ItemsCollection.IsEmpty);

			bindingSet.Bind(_removeAllButton).To(vm => vm.DeleteAllCommand);
			// The remove-all button shows only while the cart has items.
			bindingSet.Bind(_removeAllButton).For(v => v.BindVisible()).To(vm => vm.ItemsCollection.IsNotEmpty);

			bindingSet.Bind(_buyerProfileImageButton).To(vm => vm.NavigateToSearchClientFormCommand);
			bindingSet.Bind(_buyerProfileImageButton).For(v => v.BindVisible()).To(vm => vm.IsBuyerProfileAvailable);
			bindingSet.Bind(_actionBarTitleTextView).For(v => v.BindText()).ToLocalizationId("CartText");

			bindingSet.Bind(_badge).For(v => v.Number).To(vm => vm.ItemsCount);
			// Visibility comes from ItemsCount through NullToBoolConverter, while Number shows the
			// count itself.
			bindingSet.Bind(_badge).For(v => v.BindVisible()).To(vm => vm.ItemsCount).WithConversion<NullToBoolConverter>();
		}

		protected override void InitView()
		{
			base.InitView();
			
			_emptyView = View.FindViewById<EmptyView>(Resource.Id.EmptyView);
			_cartSummaryView = View.FindViewById<View>(Resource.Id.cart_summary);
			_checkoutButton = View.FindViewById<Button>(Resource.Id.checkout_button);
			_totalPricePlaceholderTextView = View.FindViewById<TextView>(Resource.Id.total_price_placeholder_text_view);
			_totalPriceTextView = View.FindViewById<TextView>(Resource.Id.total_price_text_view);
			_removeAllButton = View.FindViewById<ImageButton>(Resource.Id.RemoveAllButton);
			_buyerProfileImageButton = View.FindViewById<ImageButton>(Resource.Id.buyerProfileImageButton);
			_actionBarTitleTextView = View.FindViewById<TextView>(Resource.Id.cart_text_view);
			_swipeRefreshLayout = View.FindViewById<MvxSwipeRefreshLayout>(Resource.Id.swipe_refresh_layout);
			// The pull-to-refresh spinner uses the accent colour.
			_swipeRefreshLayout.SetColorSchemeResources(Resource.Color.accent);

			InitNotificationsBadge();
		}
		
		protected override void SetRecyclerViewDecorator()
		{
			var spacing = new CartItemsDecorator(4, 0);
			RecyclerView.AddItemDecoration(spacing);
		}
		
		void InitNotificationsBadge()
		{
			// Looks the TabLayout up in the host activity, since the tab strip is outside this
			// fragment's view. It takes the tab at index 1 and creates its badge if needed. A
			// missing layout or tab leaves _badge null, and the setup below is skipped.
			_badge = ParentActivity.FindViewById<TabLayout>(Resource.Id.TabLayout)?.GetTabAt(1)?.OrCreateBadge;
			if (_badge != null)
			{
				// Hidden until the ItemsCount binding decides visibility.
				_badge.SetVisible(false);
				// GetColor turns the colour resource id into a colour value before it is assigned.
				_badge.BackgroundColor = Resource.Color.accent.GetColor();
			}
		}
	}
}
