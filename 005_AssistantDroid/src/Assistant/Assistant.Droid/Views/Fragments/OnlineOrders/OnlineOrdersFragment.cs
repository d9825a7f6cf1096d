/*
 * Lists online orders as a paginated list inside the online orders tab host. Most of the behavior
 * comes from RemovableDocumentsItemsFragment, whose InitView and CreateBindings are called first
 * so that RecyclerView and EmptyView exist before this class adds to them. This class sets the
 * list's item layout and paginated source and sends taps to SelectItemCommand. It also gives the
 * empty state its localized title, hides the layout's action button and adds bottom spacing to the
 * items.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using RENRILIO.UI.Platforms.Droid.Extensions;
using Assistant.Data.Entities.Documents.Online;
using Assistant.Data.Enums;
using Assistant.Data.Enums.OnlineOrders;
using Assistant.Droid.Adapters;
using Assistant.Droid.Decorators;
using Assistant.Droid.ViewHolders.OnlineOrders;
using Assistant.Droid.Views.Controls;
using Assistant.Droid.Views.Fragments.Abstract;
using Assistant.Extensions;
using Assistant.Facades;
using Assistant.ViewModel.OnlineOrders;
using Assistant.ViewModel.OnlineOrders.Filtering;
using Assistant.ViewModel.OnlineOrders.Items;
using Assistant.ViewModel.OnlineOrders.Sorting;
using Google.Android.Material.Card;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Presenters.Attributes;

namespace Assistant.Droid.Views.Fragments.OnlineOrders
{
	/// <summary>
	/// Presented as a cached tab inside the tab layout and view pager of OnlineOrdersRootFragment,
	/// the same host used by the categories fragment.
	/// </summary>
	[MvxTabLayoutPresentation(TabLayoutResourceId = Resource.Id.tabLayout, ViewPagerResourceId = Resource.Id.viewPager,
		Tag = nameof(OnlineOrdersFragment), ViewModelType = typeof(OnlineOrdersViewModel),
		ViewType = typeof(OnlineOrdersFragment), IsCacheableFragment = true, AddFragment = true, FragmentHostViewType = typeof(OnlineOrdersRootFragment))]
	public class OnlineOrdersFragment : RemovableDocumentsItemsFragment<OnlineOrderItemEntity, IOnlineOrderDocumentsSyncFacade, OnlineOrderFilteringStateViewModel, OnlineOrdersSortStateViewModel, OnlineOrdersViewModel, OnlineOrderDocumentItemViewModel, OnlineOrderRequestQuickActions>
	{
		#region -----------------  Constructors  -----------------

		public OnlineOrdersFragment() : base(Resource.Layout.online_orders_fragment)
		{
		}

		#endregion

		#region -----------------  MvxFragment  ------------------

		protected override void InitView()
		{
			base.InitView();

			InitRecyclerView();
			// The action button is hidden outright and not bound, so this screen offers no action
			// through it.
			View.FindViewById<Button>(Resource.Id.actionButton).Visibility = ViewStates.Gone;
		}

		protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxFragmentView<OnlineOrdersViewModel>, OnlineOrdersViewModel> bindingSet)
		{
			base.CreateBindings(bindingSet);
			
			// The adapter's items come from PaginatedItemsCollection, and each one is rendered
			// with the online_order_item layout by OnlineOrderItemViewHolder.
			bindingSet.Bind(RecyclerView.BindItem<EndlessRecyclerViewBindableAdapter, OnlineOrderDocumentItemViewModel, OnlineOrderItemViewHolder>(BindingContext, Resource.Layout.online_order_item))
				.For(v => v.ItemsSource)
				.To(vm => vm.PaginatedItemsCollection);

			bindingSet.Bind(RecyclerView)
				.For(v => v.ItemClick)
				.To(vm => vm.SelectItemCommand);
				
			bindingSet.Bind(EmptyView)
				.For(v => v.Title)
				.ToLocalizationId("OnlineOrdersEmptyStateTitle");
		}

		private void InitRecyclerView()
		{
			var bottomDocumentSpacing = Resource.Dimension.spacing_32pt.GetIntDimen();
			// Only the bottom space argument is set, using the 32pt spacing dimension converted to
			// integer pixels.
			var spacingDecoration = new RecyclerItemDecoration(bottomSpace: bottomDocumentSpacing);
			RecyclerView.AddItemDecoration(spacingDecoration);
		}

		#endregion
	}
}
