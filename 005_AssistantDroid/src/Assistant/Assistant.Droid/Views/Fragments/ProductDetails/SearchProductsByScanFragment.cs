/*
 * Screen that reads product codes through the camera scanner, lists the scan history and lets the
 * user type a code by hand. Almost all behaviour is wired in CreateBindings. Detected codes,
 * flashlight state, list items, item clicks, the close button and the item count each lead to a
 * command or property of SearchProductsByScanViewModel. InitView must run first, because the close
 * button and count text it finds are bound later. On resume, the host activity decides whether
 * scanning restarts or stops.
 */
using Android.Views;
using Android.Widget;
using Assistant.Droid.Adapters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using Assistant.Droid.Extensions;
using Assistant.Droid.Views.Activities.TradeDocuments;
using Assistant.Droid.Views.Controls;
using Assistant.Droid.Views.Controls.Scan;
using Assistant.Droid.Views.Fragments.Abstract;
using Assistant.Droid.Views.Fragments.TradeDocuments;
using Assistant.Droid.ViewHolders.Scan;
using Assistant.Extensions;
using Assistant.ViewModel.Documents.Editing;
using Assistant.ViewModel.Product.Search;
using Assistant.ViewModel.Scan.Items;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using Microsoft.Extensions.Logging;
using Resource = Assistant.Droid.Resource;

namespace Assistant.Droid.Views.Fragments.ProductDetails
{
    [MvxFragmentPresentation(
        ActivityHostViewModelType = typeof(TradeDocumentEditDetailsViewModel), FragmentContentId = Resource.Id.content_frame,
        AddToBackStack = true, AddFragment = false)]
    public class SearchProductsByScanFragment : ObservableItemsScanBaseFragment<SearchProductsByScanViewModel, ScanHistoryItemViewModel, ScanHistoryItemViewModel>
    {
        /// <summary>
        /// Both fields stay null until InitView runs, and the elevation overrides below use
        /// _closeButton.
        /// </summary>
        private Button _closeButton;
        private TextView _itemsCountTextView;

        public SearchProductsByScanFragment()
            : base(Resource.Layout.fragment_search_products_by_scan)
        { }

        protected override void InitView()
        {
            base.InitView();
            _closeButton = View.FindViewById<Button>(Resource.Id.closeButton);
            _itemsCountTextView = View.FindViewById<TextView>(Resource.Id.itemsCountTextView);
        }

        protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxFragmentView<SearchProductsByScanViewModel>, SearchProductsByScanViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            // The manual-entry button opens code entry, and the history button opens the full scan
            // history.
            bindingSet.Bind(EnterManuallyButton).For(v => v.BindClick()).To(vm => vm.EnterCodeManuallyCommand);
            bindingSet.Bind(HistoryImageButton).To(vm => vm.NavigateToScanHistoryCommand);

            // One adapter holds two item types. Loading placeholders use item_scan_history with
            // LoadingScanHistoryViewHolder, and finished scans use scan_history_item with
            // ScanHistoryViewHolder. Each view model's type picks its layout.
            bindingSet.Bind(RecyclerView.BindMultiItems<AutoScrollableToTopRecyclerAdapter<LoadingScanHistoryItemViewModel>,
                LoadingScanHistoryItemViewModel, LoadingScanHistoryViewHolder>(BindingContext, Resource.Layout.item_scan_history)
                .BindItem<ScanHistoryItemViewModel, ScanHistoryViewHolder>(Resource.Layout.scan_history_item)).For(v => v.ItemsSource).To(vm => vm.ItemsCollection);
            
            // Tapping any list item sends it to SelectItemCommand.
            bindingSet.Bind(RecyclerView.Adapter).For(v => v.ItemClick).To(vm => vm.SelectItemCommand);

            // The view model's error interaction is handed to this fragment, which is where
            // scanning errors are shown.
            bindingSet.Bind(this).For(v => v.ErrorDuringScanningInteraction).To(vm => vm.ErrorDuringScanningInteraction);

            bindingSet.Bind(ScanProductTextView)
                .For(v => v.BindText())
                .ToLocalizationId("ProductScanText");

            bindingSet.Bind(EnterManuallyButton)
                .For(v => v.BindText())
                .ToLocalizationId("EnterManuallyText");

            // This binding and the next both follow InitializeCommand.IsExecuting. While it runs,
            // the loading layout shows and the list is hidden; when it ends they swap.
            bindingSet.Bind(LoadingViewLayout)
                .For(v => v.BindVisible())
                .To(vm => vm.InitializeCommand.IsExecuting);

            bindingSet.Bind(RecyclerView)
                .For(v => v.BindHidden())
                .To(vm => vm.InitializeCommand.IsExecuting);

            // The scanner's flashlight follows the view model state, and every code the scanner
            // detects goes to EnterCodeFromScanCommand.
            bindingSet.Bind(ScannerView).For(v => v.IsFlashlightTurnedOn).To(vm => vm.ScannerViewModel.IsFlashlightTurnedOn);
            bindingSet.Bind(ScannerView).For(v => v.CodeDetectedCommand).To(vm => vm.EnterCodeFromScanCommand);

            // The flashlight button toggles the light, appears only when the device supports a
            // flashlight, and shows a selected state while the light is on.
            bindingSet.Bind(FlashLightImageButton).For(v => v.BindClick()).To(vm => vm.ScannerViewModel.ToggleFlashlightCommand);
            bindingSet.Bind(FlashLightImageButton).For(v => v.BindVisible()).To(vm => vm.ScannerViewModel.IsFlashlightSupported);
            bindingSet.Bind(FlashLightImageButton).For(v => v.Selected).To(vm => vm.ScannerViewModel.IsFlashlightTurnedOn);

            bindingSet.Bind(_closeButton)
                .For(v => v.BindText())
                .ToLocalizationId("ExitText");

            bindingSet.Bind(_closeButton).For(v => v.BindClick()).To(vm => vm.CloseCommand);

            // Shows the number of items, for example "3" after three scans. The next binding hides
            // it while the collection is empty.
            bindingSet.Bind(_itemsCountTextView)
                .For(v => v.Text)
                .To(vm => vm.ItemsCollection.Count);

            bindingSet.Bind(_itemsCountTextView)
                .For(v => v.BindVisible())
                .To(vm => vm.ItemsCollection.IsNotEmpty);

        }

        /// <summary>
        /// If ScannerView is null, only the flashlight reset or the send-to-back step takes effect.
        /// </summary>
        protected override void HandleScanningStatusOnResume(bool isFromBackground)
        {
            // Inside TradeDocumentEditDetailsActivity, the flashlight is marked off and the
            // scanner resumes, using InvalidateScannerState as its callback. Under any other host,
            // the manual-entry view goes to the back and analysis stops.
            if (Activity is TradeDocumentEditDetailsActivity)
            {
                ViewModel.ScannerViewModel.IsFlashlightTurnedOn = false;
                ScannerView?.HandleScanningStatusOnResume(isFromBackground, InvalidateScannerState);
            }
            else
            {
                SendEnterManuallyViewToBack();
                ScannerView?.StopAnalyzing(isFromBackground);
            }
        }

        /// <summary>
        /// Only the view model state is changed; the binding to ScannerView carries it on to the
        /// scanner.
        /// </summary>
        protected override void TurnOffFlashlight() => ViewModel.ScannerViewModel.IsFlashlightTurnedOn
            = false;

        protected override void SendEnterManuallyViewToBack()
        {
            base.SendEnterManuallyViewToBack();
            // The close button goes down with the manual-entry view, keeping their stacking in
            // step. Higher elevation draws above lower.
            _closeButton.Elevation = 0;
        }

        protected override void BringEnterManuallyViewToFront()
        {
            base.BringEnterManuallyViewToFront();
            // Lifts the close button to elevation 1 along with the manual-entry view, so it stays
            // drawn above elevation-0 siblings.
            _closeButton.Elevation = 1;
        }

    }
}
