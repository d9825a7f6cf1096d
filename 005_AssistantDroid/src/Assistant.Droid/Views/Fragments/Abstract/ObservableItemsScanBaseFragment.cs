/*
 * An abstract base fragment that puts a barcode scanner above a paged list of removable items,
 * inside a collapsing app bar, and starts and stops camera analysis as the screen's state changes.
 * Scanning is re-evaluated on resume and pause, on tab selection in a hosting TabsRootActivity, on
 * app bar offset changes, and on changes to the child fragment back stack. The code starts
 * analysis when tab 0 is selected, no child fragment is on the back stack and the app bar is fully
 * expanded. The elevation of the enter-manually button is switched together with analysis. Error
 * messages raised through the scanning interaction are shown as snackbars.
 */
using System;
using System.Linq;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Camera.Core;
using AndroidX.Camera.Lifecycle;
using AndroidX.Camera.View;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Google.Android.Material.AppBar;
using Google.Android.Material.Tabs;
using Assistant.Droid.Common.Scanner;
using Assistant.Droid.Listeners;
using Assistant.Droid.Views.Activities;
using Assistant.Droid.Views.Controls.Scan;
using Assistant.ViewModel.Abstract;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.ViewModel;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.WeakSubscription;
using MvvmCross.ViewModels;
using Google.Android.Material.Progressindicator;
using Assistant.Droid.LayoutManagers;
using Xamarin.Google.MLKit.Vision.Barcode.Common;

namespace Assistant.Droid.Views.Fragments.Abstract
{
    /// <summary>
    /// The fragment registers itself as the app bar offset listener in InitAppBar and removes
    /// itself in UnsubscribeFromEvents.
    /// </summary>
    public abstract class ObservableItemsScanBaseFragment<TViewModel, TItemViewModel, TObservableItemViewModel> : RemovableItemsFragment<TViewModel, TItemViewModel, TObservableItemViewModel>, AppBarLayout.IOnOffsetChangedListener
        where TViewModel : ChildWithRemovableItemsViewModel<TItemViewModel, TObservableItemViewModel>
        where TItemViewModel : MvxItemViewModel
        where TObservableItemViewModel : IObservableItemViewModel
    {
        /// <summary>
        /// Starts at 0, so an offset callback reporting 0 while the bar is already expanded is
        /// ignored.
        /// </summary>
        private int _previousVerticalOffset;
        private IDisposable _onErrorDuringScanningInteractionSubscription;
        private IMvxInteraction<string> _errorDuringScanningInteraction;
        /// <summary>
        /// Both tab subscriptions stay null when the parent activity is not a TabsRootActivity or
        /// has no TabLayout.
        /// </summary>
        private IDisposable _tabLayoutTabSelectedSubscription;
        private IDisposable _tabLayoutTabReselectedSubscription;
        /// <summary>
        /// Kept in a field so that OnGlobalLayout can remove this same listener instance after the
        /// first layout pass.
        /// </summary>
        private GlobalLayoutListener _globalLayoutListener;

        protected ObservableItemsScanBaseFragment(int fragmentLayoutId) : base(fragmentLayoutId)
        {
        }

        protected TextView ScanProductTextView { get; private set; }

        protected Button EnterManuallyButton { get; private set; }
       
        protected View LoadingViewLayout { get; private set; }
       
        protected ScannerView ScannerView { get; private set; }
        
        protected ImageButton FlashLightImageButton { get; private set; }
       
        protected AppBarLayout AppBarLayout { get; private set; }
      
        protected CollapsingToolbarLayout CollapsingToolbarLayout { get; private set; }
       
        protected ImageButton HistoryImageButton { get; private set; }

        public IMvxInteraction<string> ErrorDuringScanningInteraction
        {
            get => _errorDuringScanningInteraction;
            // The old subscription is disposed before the new value is assigned, so only the
            // latest interaction shows snackbars; assigning null leaves no subscription at all.
            set
            {
                DisposeInvalidQrCodeScannedInteraction();
                _errorDuringScanningInteraction = value;
                // A weak subscription, so the interaction does not keep this fragment alive.
                _onErrorDuringScanningInteractionSubscription = _errorDuringScanningInteraction?.WeakSubscribe<IMvxInteraction<string>, MvxValueEventArgs<string>>(nameof(IMvxInteraction<string>.Requested), OnInvalidQrCodeScannedInteractionRequested);
            }
        }

        /// <summary>
        /// The flashlight is reset before the scanning state is checked again, so a resumed screen
        /// never starts with the torch on.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            TurnOffFlashlight();
            HandleScanningStatusOnResume(isFromBackground: true);
        }

        /// <summary>
        /// Analysis is stopped before base.OnPause runs.
        /// </summary>
        public override void OnPause()
        {
            ScannerView?.StopAnalyzing(isFromBackground: true);
            base.OnPause();
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            SubscribeToEvents();
        }

        /// <summary>
        /// An AppBarLayout reports 0 when fully expanded and a negative offset while collapsing,
        /// down to minus TotalScrollRange. The IsAdded check skips callbacks that arrive while the
        /// fragment is detached.
        /// </summary>
        public void OnOffsetChanged(AppBarLayout appBarLayout, int verticalOffset)
        {
            // To change parallax item decoration offset when user is performing fast scroll
            if (IsAdded && _previousVerticalOffset != verticalOffset)
            {
                ChangeRecyclerViewItemDecorationVerticalOffset(verticalOffset);
                _previousVerticalOffset = verticalOffset;
            }
        }

        /// <summary>
        /// Event subscriptions are released only on managed disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                UnsubscribeFromEvents();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// EnterManuallyButton is assigned after InitScannerView, which is fine because
        /// OnGlobalLayout reads it only after a layout pass.
        /// </summary>
        protected override void InitView()
        {
            base.InitView();

            InitAppBar();
            InitCameraPreviewTopBar();
            InitLoadingViewLayout();
            InitInfiniteNestedScrollView();
            InitScannerView();
            EnterManuallyButton = View.FindViewById<Button>(Resource.Id.enter_manually_button);
        }

        /// <summary>
        /// Pushing a child fragment stops scanning, and popping back to an empty stack starts it
        /// again. A snackbar held by the topmost child is dismissed.
        /// </summary>
        protected override void OnChildFragmentManagerBackStackChanged(object sender, System.EventArgs e)
        {
            base.OnChildFragmentManagerBackStackChanged(sender, e);
            InvalidateScannerState(false);
            TurnOffFlashlight();

            if (ChildFragmentManager.Fragments.Count > 0)
            {
                if (ChildFragmentManager.Fragments.Last() is ISnackbarContainingFragment child)
                {
                    child.DismissSnackbar();     
                }
            }
        }

        protected override void SetRecyclerViewLayoutManager()
        {
            var layoutManager = new DisabledItemsAnimationLinearLayoutManager(RecyclerView.Context);
            RecyclerView.SetLayoutManager(layoutManager);
        }
     
        protected override void SubscribeToEvents()
        {
            base.SubscribeToEvents();

            // Both handlers are attached to the same TabLayout as weak subscriptions.
            _tabLayoutTabReselectedSubscription = (ParentActivity as TabsRootActivity)?.TabLayout?.WeakSubscribe<TabLayout, TabLayout.TabReselectedEventArgs>(nameof(TabLayout.TabReselected), OnTabLayoutTabReselected);
            _tabLayoutTabSelectedSubscription = (ParentActivity as TabsRootActivity)?.TabLayout?.WeakSubscribe<TabLayout, TabLayout.TabSelectedEventArgs>(nameof(TabLayout.TabSelected), OnTabLayoutTabSelected);
        }
    
        protected override void UnsubscribeFromEvents()
        {
            base.UnsubscribeFromEvents();
            AppBarLayout?.RemoveOnOffsetChangedListener(this);
            _tabLayoutTabReselectedSubscription?.Dispose();
            _tabLayoutTabReselectedSubscription = null;
            _tabLayoutTabSelectedSubscription?.Dispose();
            _tabLayoutTabSelectedSubscription = null;
        }

        /// <summary>
        /// Does nothing when the host is not a TabsRootActivity. On the scan tab the ScannerView
        /// decides what to do and is given InvalidateScannerState as its callback; on any other tab
        /// analysis is stopped.
        /// </summary>
        protected virtual void HandleScanningStatusOnResume(bool isFromBackground)
        {
            var tabPosition = GetSelectedTabPosition();
            if (tabPosition is null)
            {
                return;
            }

            if (IsScanTabActive(tabPosition.Value))
            {
                TurnOffFlashlight();
                ScannerView?.HandleScanningStatusOnResume(isFromBackground, InvalidateScannerState);
            }
            else
            {
                SendEnterManuallyViewToBack();
                ScannerView?.StopAnalyzing(isFromBackground);
            }
        }
      
        /// <summary>
        /// isFromBackground only matters when analysis is stopped. Expanding the app bar is posted
        /// so that it runs after the current layout pass.
        /// </summary>
        protected void InvalidateScannerState(bool isFromBackground)
        {
            if (ChildFragmentManager.BackStackEntryCount == 0)
            {
                ScannerView?.StartAnalyzing();
                BringEnterManuallyViewToFront();

                AppBarLayout.Post(() => AppBarLayout.SetExpanded(true));
            }
            else
            {
                ScannerView?.StopAnalyzing(isFromBackground);
                SendEnterManuallyViewToBack();
            }
        }
      
        protected abstract void TurnOffFlashlight();

        /// <summary>
        /// Elevation 0 and 1 decide whether the button is drawn below or above sibling views that
        /// share its parent.
        /// </summary>
        protected virtual void SendEnterManuallyViewToBack()
        {
            EnterManuallyButton.Elevation = 0f;
        }
      
        protected virtual void BringEnterManuallyViewToFront()
        {
            EnterManuallyButton.Elevation = 1f;
        }

        /// <summary>
        /// Tab position 0 is treated as the scan tab.
        /// </summary>
        private static bool IsScanTabActive(int currentTabPosition) => currentTabPosition == 0;

        private void InitScannerView()
        {
            // Only these four symbologies are passed to the scanner.
            var supportedCodeFormats = new[]
            {
                Barcode.FormatQrCode,  // qrcode
                Barcode.FormatEan8,    // ean-8
                Barcode.FormatEan13,   // ean-13
                Barcode.FormatCode128  // code-128
            };

            ScannerView = View.FindViewById<ScannerView>(Resource.Id.scanner);
            ScannerView.Initialize(supportedCodeFormats);

            FlashLightImageButton = View?.FindViewById<ImageButton>(Resource.Id.flashLightImageButton);

            // Calculate bounds for ScannerView
            // Calculate border bottom y coordinate between scanner
            // View and EnterManuallyButton to calculate ScannerView bounds correctly
            _globalLayoutListener = new GlobalLayoutListener(OnGlobalLayout);
            ScannerView.ViewTreeObserver.AddOnGlobalLayoutListener(_globalLayoutListener);

            // Forward touch events of the root view to ScannerView
            // See ScannerView.OnTouchEvent
            View.SetOnTouchListener(
                new ViewOnTouchListener((_, motionEvent) => ScannerView.OnTouchEvent(motionEvent)));
        }
     
        /// <summary>
        /// The scanner's camera resources are released after the base teardown.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
            ScannerView?.Release();
        }
    
        /// <summary>
        /// Selecting the scan tab expands the app bar, scrolls the list to its first item and runs
        /// the resume logic with isFromBackground false. Selecting any other tab stops analysis
        /// with isFromBackground true. The flashlight is turned off in both cases.
        /// </summary>
        private void OnTabLayoutTabSelected(object sender, TabLayout.TabSelectedEventArgs e)
        {
            if (IsScanTabActive(e.Tab.Position))
            {
                AppBarLayout.Post(() => AppBarLayout.SetExpanded(true));
                RecyclerView.Post(() => RecyclerView.SmoothScrollToPosition(0));
                HandleScanningStatusOnResume(isFromBackground: false);
            }
            else
            {
                SendEnterManuallyViewToBack();
                ScannerView?.StopAnalyzing(isFromBackground: true);
            }

            TurnOffFlashlight();
        }

        /// <summary>
        /// Reselecting the scan tab clears all child fragments, but only after the permission
        /// request returns true.
        /// </summary>
        private void OnTabLayoutTabReselected(object sender, TabLayout.TabReselectedEventArgs e)
        {
            if (!IsScanTabActive(e.Tab.Position))
            {
                return;
            }

            PermissionsHandler.RequestPermissionsAsync().ContinueWith(permissionGrantedRequest =>
            {
                if (!permissionGrantedRequest.Result)
                {
                    return;
                }

                // PopBackStack only queues the pop, so BackStackEntryCount does not drop inside
                // the loop and one pop is queued per entry; with 3 entries, 3 pops are queued.
                for (int i = 0; i < ChildFragmentManager.BackStackEntryCount; i++)
                {
                    ChildFragmentManager.PopBackStack();
                }
            });
        }

        private void InitAppBar()
        {
            AppBarLayout = View.FindViewById<AppBarLayout>(Resource.Id.appbar_layout);
            AppBarLayout.AddOnOffsetChangedListener(this);
            CollapsingToolbarLayout = View.FindViewById<CollapsingToolbarLayout>(Resource.Id.collapsing_toolbar);
        }

        private void InitCameraPreviewTopBar()
        {
            ScanProductTextView = View.FindViewById<TextView>(Resource.Id.scan_product_text_view);
            HistoryImageButton = View.FindViewById<ImageButton>(Resource.Id.history_image_button);
        }

        private void InitLoadingViewLayout()
        {
            LoadingViewLayout = View.FindViewById<View>(Resource.Id.loading_view_layout);
        }

        /// <summary>
        /// The method sorts the offset into three cases. With a TotalScrollRange of 300, an offset
        /// of -300 means collapsed: the button goes back and analysis stops with the flashlight
        /// off. An offset of -120 means moving: only the button goes back. An offset of 0 means
        /// expanded: the button comes forward and analysis starts, but only when there is no child
        /// fragment. A collapsed bar also counts as moving, so any nonzero offset takes the first
        /// branch.
        /// </summary>
        private void ChangeRecyclerViewItemDecorationVerticalOffset(int appBarLayoutVerticalOffset)
        {
            var hasCollapsedAppBar = Math.Abs(appBarLayoutVerticalOffset) - AppBarLayout.TotalScrollRange == 0;
            var isMovingAppBar = Math.Abs(appBarLayoutVerticalOffset) > 0;
            if (hasCollapsedAppBar || isMovingAppBar)
            {
                SendEnterManuallyViewToBack();

                if (hasCollapsedAppBar)
                {
                    ScannerView?.StopAnalyzing(isFromBackground: false);
                    TurnOffFlashlight();
                }
            }
            else if (ChildFragmentManager.BackStackEntryCount == 0)
            {
                BringEnterManuallyViewToFront();
                ScannerView?.StartAnalyzing();
            }
        }

        /// <summary>
        /// The interaction's string value is shown directly as the snackbar text.
        /// </summary>
        private void OnInvalidQrCodeScannedInteractionRequested(object sender, MvxValueEventArgs<string> e)
        {
            ShowSnackbar(e.Value);
        }
      
        private void DisposeInvalidQrCodeScannedInteraction()
        {
            _onErrorDuringScanningInteractionSubscription?.Dispose();
            _onErrorDuringScanningInteractionSubscription = null;
        }

        /// <summary>
        /// Enables the paged list, which shows the given layout while the next page loads.
        /// </summary>
        private void InitInfiniteNestedScrollView()
        {
            RecyclerView.HasNextPage = true;
            RecyclerView.NextPageLoadingLayoutId = Resource.Layout.layout_next_page_history;
        }
     
        /// <summary>
        /// Returns null when the host is a different activity type. It throws when a
        /// TabsRootActivity has no TabLayout.
        /// </summary>
        private int? GetSelectedTabPosition()
        {
            if (Activity is TabsRootActivity rootActivity)
            {
                var tabPosition = rootActivity.TabLayout?.SelectedTabPosition;
                if (tabPosition is null)
                {
                    throw new RENRILIO.Exceptions.ShouldNotBeNullException($"{nameof(TabLayout.SelectedTabPosition)} is undefined (TabLayout == null).");
                }

                return tabPosition.Value;
            }

            return null;
        }
    
        /// <summary>
        /// Sets the scanner's capture border at the button's Y, minus its measured height, minus an
        /// extra dimension. With Y 1500, height 120 and an extra of 40, the border is 1340. GetY is
        /// truncated to an int. The listener then removes itself, so this runs once.
        /// </summary>
        private void OnGlobalLayout()
        {
            ScannerView.SetCaptureBorderBottomY((int)EnterManuallyButton.GetY() - EnterManuallyButton.MeasuredHeight - Resource.Dimension.extra_capture_area_offset.GetIntDimen());
            ScannerView.ViewTreeObserver.RemoveOnGlobalLayoutListener(_globalLayoutListener);
        }
    }
}
