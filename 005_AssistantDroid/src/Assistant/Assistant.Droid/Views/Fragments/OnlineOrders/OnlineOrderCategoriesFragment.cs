/*
 * Shows online order categories in a two-span grid, with a total document count above it and
 * pull-to-refresh. InitView finds the views and sets up the grid and the refresh layout.
 * CreateBindings then ties them to OnlineOrderCategoriesViewModel: the count text, the category
 * list, item taps to ItemSelectedCommand and refresh gestures to RefreshCommand. The bindings use
 * the fields that InitView assigns, so InitView has to run before CreateBindings or the bindings
 * would target null views.
 */
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using RENRILIO.UI.Platforms.Droid.Adapters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using Assistant.Data.Enums;
using Assistant.Data.Enums.OnlineOrders;
using Assistant.Droid.Decorators;
using Assistant.Droid.Views.Fragments.Abstract;
using Assistant.Extensions;
using Assistant.ViewModel.OnlineOrders;
using Assistant.ViewModel.OnlineOrders.Items;
using Assistant.Droid.Adapters;
using Assistant.Droid.ViewHolders.OnlineOrders;
using Assistant.Droid.Views.Controls;
using Java.Util;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using MvvmCross.DroidX;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Presenters.Attributes;
using IEnumerable = System.Collections.IEnumerable;

namespace Assistant.Droid.Views.Fragments.OnlineOrders
{
	[MvxTabLayoutPresentation(TabLayoutResourceId = Resource.Id.tabLayout, ViewPagerResourceId = Resource.Id.viewPager,
		Tag = nameof(OnlineOrderCategoriesFragment), ViewModelType = typeof(OnlineOrderCategoriesViewModel),
		ViewType = typeof(OnlineOrderCategoriesFragment), IsCacheableFragment = true, AddFragment = true,
		FragmentHostViewType = typeof(OnlineOrdersRootFragment))]
	public class OnlineOrderCategoriesFragment : AssistantBaseFragment<OnlineOrderCategoriesViewModel>
	{
		/// <summary>
		/// Span count shared by the grid layout manager and the item decoration, so both agree on
		/// how many cells share a line. Changing one without the other would put the spacing in the
		/// wrong places.
		/// </summary>
		private const int RowsCount = 2;

		#region -----------------  Fields ---------------

		private TextView _documentsCountTitleTextView;
		private TextView _documentsCountTextView;
		private MvxRecyclerView _categoriesRecyclerView;
		private MvxSwipeRefreshLayout _swipeRefreshLayout;

		#endregion

		#region -----------------  Constructors  -----------------

		public OnlineOrderCategoriesFragment() : base(Resource.Layout.online_order_categories_fragment)
		{
		}

		#endregion

		#region -----------------  MvxFragment  ------------------

		protected override void InitView()
		{
			// The swipe refresh layout is looked up separately, in InitSwipeRefreshLayout, and not
			// here.
			_documentsCountTitleTextView = View.FindViewById<TextView>(Resource.Id.documentsCountTitleTextView);
			_documentsCountTextView = View.FindViewById<TextView>(Resource.Id.documentsCountTextView);
			_categoriesRecyclerView = View.FindViewById<MvxRecyclerView>(Resource.Id.recyclerView);

			InitRecyclerView();
			InitSwipeRefreshLayout();
		}

		protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxFragmentView<OnlineOrderCategoriesViewModel>, OnlineOrderCategoriesViewModel> bindingSet)
		{
			base.CreateBindings(bindingSet);

			bindingSet.Bind(_documentsCountTitleTextView).ToLocalizationId("OnlineOrdersTotalCount");
			
			bindingSet.Bind(_documentsCountTextView)
				.To(vm => vm.TotalDocumentsCount);

			bindingSet.Bind(_categoriesRecyclerView.BindItem<RecyclerViewBindableAdapter, OnlineOrderCategoryItemViewModel, OnlineOrderCategoryItemViewHolder>(BindingContext, Resource.Layout.online_order_category_item))
				.For(v => v.ItemsSource)
				.To(vm => vm.Categories);
			
			bindingSet.Bind(_categoriesRecyclerView)
				.For(v => v.ItemClick)
				.To(vm => vm.ItemSelectedCommand);
			
			// A pull gesture runs RefreshCommand. The next binding drives the spinner from the
			// command's IsExecuting, so the indicator stays visible until the refresh finishes and
			// is cleared without any manual code.
			bindingSet.Bind(_swipeRefreshLayout)
				.For(v => v.RefreshCommand)
				.To(vm => vm.RefreshCommand);

			bindingSet.Bind(_swipeRefreshLayout)
				.For(v => v.Refreshing)
				.To(vm => vm.RefreshCommand.IsExecuting);
		}

		private void InitRecyclerView()
		{
			// Spacing values are read from dimension resources as integer pixels. The horizontal
			// value is passed for two of the decoration's arguments and the vertical value for the
			// last, with RowsCount giving the decoration the span count.
			var layoutManager = new MvxGuardedGridLayoutManager(Context, RowsCount);
			var verticalSpacing = Resource.Dimension.spacing_12pt.GetIntDimen();
			var horizontalSpacing = Resource.Dimension.spacing_16pt.GetIntDimen();
			var itemDecoration = new GridLayoutMultipleItemDecoration(RowsCount, horizontalSpacing, horizontalSpacing,
				verticalSpacing);
			
			_categoriesRecyclerView.SetLayoutManager(layoutManager);
			_categoriesRecyclerView.AddItemDecoration(itemDecoration);
		}

		private void InitSwipeRefreshLayout()
		{
			_swipeRefreshLayout = View.FindViewById<MvxSwipeRefreshLayout>(Resource.Id.swipeRefreshLayout);
			// Tints the refresh spinner with the accent color.
			_swipeRefreshLayout.SetColorSchemeResources(Resource.Color.colorAccent);
		}
		#endregion
	}
}
