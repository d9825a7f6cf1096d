using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using Assistant.Converters;
using Assistant.Data.Enums;
using Assistant.Droid.Adapters;
using Assistant.Droid.Callbacks;
using Assistant.Droid.ViewHolders.Scan;
using Assistant.Droid.Views.Controls;
using Assistant.Droid.Views.Controls.Scan;
using Assistant.Droid.Views.Fragments.Abstract;
using Assistant.Extensions;
using Assistant.ViewModel;
using Assistant.ViewModel.Scan;
using Assistant.ViewModel.Scan.Items;
using RENRILIO.UI.Platforms.Droid.Extensions;
using MvvmCross.Base;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Combiners;
using MvvmCross.Commands;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.WeakSubscription;
using System;
using System.Linq.Expressions;
using MvvmCross.ViewModels;
using Assistant.InteractionRequests;

namespace Assistant.Droid.Views.Fragments.Scan
{
    [MvxTabLayoutPresentation(
        TabLayoutResourceId = Resource.Id.tab_layout,
        ViewPagerResourceId = Resource.Id.viewpager_fragment_container,
        Title = "ScannerText",
        Tag = nameof(ScanFragment),
        ViewModelType = typeof(ScanViewModel),
        ViewType = typeof(ScanFragment),
        IsCacheableFragment = true,
        AddFragment = true,
        ActivityHostViewModelType = typeof(TabsRootViewModel))]
    [Register(nameof(ScanFragment))]
    public class ScanFragment : ObservableItemsScanBaseFragment<
        ScanViewModel, LoadingScanHistoryItemViewModel, LoadingScanHistoryItemViewModel>
    {
        private FrameLayout _scanHistoryLayout;
        private IMvxInteraction<ActionableItemRequest<LoadingScanHistoryItemViewModel>>
            _actionableItemInteraction;
        private MvxWeakEventSubscription<
            IMvxInteraction<ActionableItemRequest<LoadingScanHistoryItemViewModel>>,
            MvxValueEventArgs<ActionableItemRequest<LoadingScanHistoryItemViewModel>>>
            _onItemActionInteractionRequestSubscription;
        private FrameLayout _loadingContainer;

        public ScanFragment()
            : base(Resource.Layout.fragment_scan)
        {
        }

        public IMvxInteraction<ActionableItemRequest<LoadingScanHistoryItemViewModel>>
            ActionableItemInteraction
        {
            get => _actionableItemInteraction;
            set
            {
                if (_actionableItemInteraction != null)
                {
                    _onItemActionInteractionRequestSubscription?.Dispose();
                    _onItemActionInteractionRequestSubscription = null;
                }
                _actionableItemInteraction = value;
                _onItemActionInteractionRequestSubscription = _actionableItemInteraction?
                    .WeakSubscribe<IMvxInteraction<ActionableItemRequest<LoadingScanHistoryItemViewModel>>,
                        MvxValueEventArgs<ActionableItemRequest<LoadingScanHistoryItemViewModel>>>(
                        "Requested", OnItemActionInteractionRequest);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _onItemActionInteractionRequestSubscription?.Dispose();
                _onItemActionInteractionRequestSubscription = null;
            }
            base.Dispose(disposing);
        }

        protected override SwipeToDeleteCallback<LoadingScanHistoryItemViewModel>
            GetSwipeToDeleteCallback()
        {
            return new SwipeToActionCallback<LoadingScanHistoryItemViewModel>(0, ItemTouchHelper.Right
                | ItemTouchHelper.Left);
        }

        protected override void InitView()
        {
            base.InitView();

            _scanHistoryLayout = View.FindViewById<FrameLayout>(Resource.Id.scan_history_layout);
            _loadingContainer = View.FindViewById<FrameLayout>(Resource.Id.loading_container);
            if (EnterManuallyButton.LayoutParameters is ConstraintLayout.LayoutParams
                    enterCodeLayoutParams)
            {
                enterCodeLayoutParams.VerticalBias =
                    ViewModel.ScanMode == ScanMode.ProductMove ? 0.75f : 1.0f;
                EnterManuallyButton.LayoutParameters = enterCodeLayoutParams;
            }
        }

        protected override void TurnOffFlashlight()
        {
            ViewModel.ScannerViewModel.IsFlashlightTurnedOn = false;
        }

        protected override void CreateBindings(MvxFluentBindingDescriptionSet<
            IMvxFragmentView<ScanViewModel>, ScanViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);
            bindingSet
                .Bind(this)
                .For(v => v.ActionableItemInteraction)
                .To(vm => vm.ActionableItemInteraction);
            bindingSet.Bind(EnterManuallyButton).For(v => v.BindClick()).To(vm => vm.EnterCodeManuallyCommand);
            bindingSet.Bind(HistoryImageButton)
                .To(vm => vm.NavigateToScanHistoryCommand);
            bindingSet
                .Bind(HistoryImageButton)
                .For(v => v.BindHidden())
                .To(vm => vm.ScanMode)
                .WithConversion<ScanModeToBoolConverter>();
            bindingSet
                .Bind(RecyclerView.BindMultiItems<SwipeableSearchableItemRecyclerAdapter<
                    LoadingScanHistoryItemViewModel>, LoadingScanHistoryItemViewModel,
                    LoadingScanHistoryViewHolder>(BindingContext, Resource.Layout.item_scan_history))
                .For(v => v.ItemsSource)
                .To(vm => vm.PaginatedItemsCollection);
            bindingSet.Bind(RecyclerView.Adapter)
                .For(v => v.ItemClick)
                .To(vm => vm.SelectItemCommand);
            bindingSet
                .Bind(this)
                .For(v => v.ErrorDuringScanningInteraction)
                .To(vm => vm.ErrorDuringScanningInteraction);

            bindingSet
                .Bind(ScanProductTextView)
                .For(v => v.BindText())
                .ToLocalizationId(nameof(Assistant.Resources.Strings.ProductScanText));
            bindingSet.Bind(EnterManuallyButton).For(v => v.BindText()).To(vm => vm.EnterCodeManuallyString);

            bindingSet
                .Bind(LoadingViewLayout)
                .For(v => v.BindVisible())
                .To(vm => vm.InitializeCommand.IsExecuting);
            bindingSet
                .Bind(RecyclerView)
                .For(v => v.BindHidden())
                .To(vm => vm.InitializeCommand.IsExecuting);
            bindingSet
                .Bind(CollapsingToolbarLayout)
                .For(v => v.BindHidden())
                .To(vm => vm.ScanMode)
                .WithConversion<ScanModeToBoolConverter>();
            bindingSet
                .Bind(_scanHistoryLayout)
                .For(v => v.BindHidden())
                .To(vm => vm.ScanMode)
                .WithConversion<ScanModeToBoolConverter>();
            bindingSet
                .Bind(RecyclerView)
                .For(v => v.LoadNextPageCommand)
                .To(vm => vm.LoadNextPageCommand);
            bindingSet
                .Bind(RecyclerView)
                .For(v => v.IsNextPageLoading)
                .To(vm => vm.LoadNextPageCommand.IsExecuting);
            bindingSet
                .Bind(ScannerView)
                .For(v => v.IsFlashlightTurnedOn)
                .To(vm => vm.ScannerViewModel.IsFlashlightTurnedOn);
            bindingSet
                .Bind(ScannerView)
                .For(v => v.CodeDetectedCommand)
                .To(vm => vm.EnterCodeFromScanCommand);

            bindingSet
                .Bind(FlashLightImageButton)
                .For(v => v.BindClick())
                .To(vm => vm.ScannerViewModel.ToggleFlashlightCommand);
            bindingSet
                .Bind(FlashLightImageButton)
                .For(v => v.BindVisible())
                .To(vm => vm.ScannerViewModel.IsFlashlightSupported);
            bindingSet
                .Bind(FlashLightImageButton)
                .For(v => v.Selected)
                .To(vm => vm.ScannerViewModel.IsFlashlightTurnedOn);
            bindingSet
                .Bind(_loadingContainer)
                .For(v => v.BindVisible())
                .To(vm => vm.ScannerViewModel.IsScanning);
            bindingSet
                .Bind(ScannerView)
                .For(v => v.IsScanInProgress)
                .To(vm => vm.ScannerViewModel.IsScanning);
            bindingSet
                .Bind(ScannerView)
                .For(v => v.UseAnimations)
                .To(vm => vm.ScannerViewModel.UseAnimations);
            bindingSet
                .Bind(ScannerView)
                .For(v => v.IsScanStopped)
                .ByCombining(new MvxOrValueCombiner(), new Expression
                    <Func<ScanViewModel, object>>[]
                    {
                        vm => vm.ScannerViewModel.IsScanning,
                        vm => vm.IsProductLoading
                    });
        }

        private void OnItemActionInteractionRequest(object sender,
            MvxValueEventArgs<ActionableItemRequest<LoadingScanHistoryItemViewModel>> args)
        {
            string message = args.Value.ItemTitle;
            ShowSnackbar(message);
        }
    }
}
