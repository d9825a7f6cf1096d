/*
 * Runs the onboarding carousel: a horizontal stories list paged with a snap helper, plus a
 * matching row of indicators, both fed from the view model's ItemsCollection. The current page is
 * held in PageIndex, which is bound two-way to the view model. A snap in the stories list sets it
 * through OnScrolledToPosition, and a value pushed from the view model scrolls the list. InitView
 * calls SetupRecyclerView once both lists are found, giving them layout managers before
 * CreateBindings attaches their adapters.
 */
using System;
using System.Linq.Expressions;
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using Assistant.Droid.Adapters;
using Assistant.Droid.Decorators;
using Assistant.Droid.LayoutManagers;
using Assistant.Droid.ViewHolders.Onboarding;
using Assistant.Droid.Views.Activities.Abstract;
using Assistant.Droid.Views.Controls;
using Assistant.ViewModel.Onboarding;
using AndroidX.RecyclerView.Widget;
using RENRILIO.UI.Platforms.Droid.Adapters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.Utilities;
using MvvmCross.Base;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using RENRILIO.Extensions;

namespace Assistant.Droid.Views.Activities.Onboarding
{
    [MvxActivityPresentation]
    [Activity(Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait,
        WindowSoftInputMode = SoftInput.StateHidden | SoftInput.AdjustResize)]
    public class OnboardingActivity : AssistantBaseActivity<OnboardingViewModel>
    {
        private ImageButton _closeImageButton;
        private EndlessRecyclerView _storiesRecyclerView;
        private EndlessRecyclerView _indicatorsRecyclerView;
        /// <summary>
        /// Starts at 0, so an initial PageIndex of 0 from the view model neither scrolls the list
        /// nor raises PageIndexChanged.
        /// </summary>
        private int _pageIndex;
        /// <summary>
        /// MvvmCross treats an event named after a property plus Changed as that property's change
        /// notification, which lets the two-way PageIndex binding read changes made on the view
        /// side.
        /// </summary>
        public event EventHandler PageIndexChanged;

        public OnboardingActivity() : base(Resource.Layout.activity_onboarding)
        {
        }


        public int PageIndex
        {
            set
            {
                // The equality check breaks the loop between view and view model: after a snap
                // sets PageIndex, the event pushes the value to the view model, and when that
                // value comes back it matches _pageIndex and is ignored.
                if (_pageIndex != value)
                {
                    // Negative values scroll to the first page but are still stored as given:
                    // setting -1 scrolls to position 0 while PageIndex reads -1.
                    _storiesRecyclerView.SmoothScrollToPosition(Math.Max(value, 0));
                    _pageIndex = value;
                    PageIndexChanged.Raise(this);
                }
            }

            get => _pageIndex;
        }


        protected override void InitView()
        {
            base.InitView();
            _storiesRecyclerView = FindViewById<EndlessRecyclerView>(Resource.Id.activity_onboarding_stories_recyclerView);
            _indicatorsRecyclerView =
                FindViewById<EndlessRecyclerView>(Resource.Id.activity_onboarding_indicators_recyclerView);
            _closeImageButton = FindViewById<ImageButton>(Resource.Id.activity_onboarding_close_imageButton);
            SetupRecyclerView();
        }


        protected override void CreateBindings(
            MvvmCross.Binding.BindingContext.MvxFluentBindingDescriptionSet<MvvmCross.Platforms.Android.Views.
                IMvxAndroidView<OnboardingViewModel>, OnboardingViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);
            bindingSet.Bind(_closeImageButton).To(vm => vm.CloseCommand);
            // TwoWay lets the view model move the carousel and also receive page changes made by
            // swiping.
            bindingSet.Bind(this).For(a => a.PageIndex).To(vm => vm.PageIndex).TwoWay();

            bindingSet.Bind(_storiesRecyclerView.BindItem<RecyclerViewBindableAdapter, OnboardingItemViewModel,
                    OnboardingItemViewHolder>(BindingContext, Resource.Layout.list_item_onboarding))
                .For(v => v.ItemsSource).To(vm => vm.ItemsCollection);

            // The indicators share ItemsCollection with the stories, giving one indicator per
            // page, but they use their own adapter type, view holder and layout.
            bindingSet.Bind(_indicatorsRecyclerView.BindItem<OnboardingIndicatorsBindableAdapter,
                    OnboardingItemViewModel,
                    OnboardingIndicatorItemViewHolder>(BindingContext, Resource.Layout.list_item_onboarding_indicator))
                .For(v => v.ItemsSource).To(vm => vm.ItemsCollection);
        }


        private void SetupRecyclerView()
        {
            var linearLayoutManager = new DisabledItemsAnimationLinearLayoutManager(this, OrientationHelper.Horizontal,
                false);
            _storiesRecyclerView.SetLayoutManager(linearLayoutManager);
            // The snap helper reports positions to OnScrolledToPosition, which turns them into
            // PageIndex updates.
            new RenrilioPagerSnapHelper(OnScrolledToPosition).AttachToRecyclerView(_storiesRecyclerView);

            var indicatorsLinearLayoutManager =
                new DisabledItemsAnimationLinearLayoutManager(this, OrientationHelper.Horizontal, false);
            _indicatorsRecyclerView.SetLayoutManager(indicatorsLinearLayoutManager);
            // Spacing for the indicators comes from a dimension resource, cast to int for the
            // decoration.
            var indicatorDecoration = new RecyclerItemDecoration((int)Resource.Dimension.onboarding_indicator_right_margin.GetIntDimen());
            _indicatorsRecyclerView.AddItemDecoration(indicatorDecoration);
        }


        private void OnScrolledToPosition(int position)
        {
            // The cast expects the stories list to carry a RecyclerViewBindableAdapter; any other
            // adapter type would throw here.
            var adapter = (RecyclerViewBindableAdapter)_storiesRecyclerView.Adapter;


            // Positions past the last item are dropped: with four items, position 4 returns here
            // while position 3 becomes the new PageIndex. If the adapter is null, the lifted
            // comparison is false, so the position is still applied.
            if (position >= adapter?.ItemCount)
            {
                return;
            }

            PageIndex = position;
        }
    }
}
