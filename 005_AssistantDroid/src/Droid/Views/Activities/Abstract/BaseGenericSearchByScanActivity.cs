/*
 * Barcode scanning screen for a search: it shows a scanner view limited to Code 128 and EAN-13
 * codes, with manual entry, close and flashlight buttons bound to the view model. A detected code
 * goes to the view model's EnterNumberFromScanCommand through the scanner's CodeDetectedCommand
 * binding. Analysis follows the lifecycle: it starts in InitView, stops on pause, and on resume
 * runs only while no fragment is on the back stack. The capture border's lower edge is set once,
 * after the first layout, from the manual-entry button's position.
 */
using System.Linq;
using System.Linq.Expressions;
using Android.Views;
using Android.Widget;
using Assistant.Droid.Extensions;
using Assistant.Droid.Listeners;
using Assistant.Droid.Views.Controls.Scan;
using Assistant.Extensions;
using Assistant.ViewModel.Abstract;
using AndroidX.Fragment.App;
using RENRILIO.Commands;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.ViewModel;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Views;

namespace Assistant.Droid.Views.Activities.Abstract
{
    public abstract class BaseGenericSearchByScanActivity<TViewModel, TResult> : AssistantBaseActivity<TViewModel>
        where TViewModel : BaseSearchByScanViewModel<TResult>
    {

        private TextView _scanProductTextView;
        private Button _enterManuallyButton;

        private Button _closeButton;

        private ScannerView _scannerView;
        private ImageButton _flashLightImageButton;

        /// <summary>
        /// Kept in a field so OnGlobalLayout can unregister this same instance after the first
        /// layout pass.
        /// </summary>
        private GlobalLayoutListener _globalLayoutListener;

        protected BaseGenericSearchByScanActivity() : base(Resource.Layout.search_by_scan_view)
        {
        }

        /// <summary>
        /// Filled through a binding with the view model's command, which the scanner view also
        /// receives as its CodeDetectedCommand.
        /// </summary>
        public ISafeAsyncCommand<string> EnterNumberFromScanCommand { get; set; }

        protected override void OnResume()
        {
            base.OnResume();

            //restore value after activity from background
            ViewModel.ScannerViewModel.IsFlashlightTurnedOn = false;
            _scannerView?.HandleScanningStatusOnResume(true, InvalidateScannerState);
        }

        protected override void OnPause()
        {
            // Analysis stops before the base pause runs, flagged as a move to the background.
            _scannerView?.StopAnalyzing(isFromBackground: true);
            base.OnPause();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // Frees the scanner's resources once the activity is gone.
            _scannerView.Release();
        }

        protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxAndroidView<TViewModel>, TViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            bindingSet.Bind(this)
                 .For(v => v.EnterNumberFromScanCommand)
                 .To(vm => vm.EnterNumberFromScanCommand);

            bindingSet.Bind(_enterManuallyButton)
                 .For(v => v.BindClick())
                 .To(vm => vm.EnterNumberManuallyCommand);

            bindingSet.Bind(_enterManuallyButton)
                .For(v => v.BindVisible())
                .To(vm => vm.HasManualInput);

            bindingSet.Bind(_enterManuallyButton)
                .For(v => v.BindText())
                .ToLocalizationId("EnterManuallyText");

            bindingSet.Bind(_closeButton)
                .For(v => v.BindClick())
                .To(vm => vm.CloseCommand);

            bindingSet.Bind(_closeButton)
                .For(v => v.BindText())
                .ToLocalizationId("ExitText");

            bindingSet.Bind(_scannerView)
                .For(v => v.IsFlashlightTurnedOn)
                .To(vm => vm.ScannerViewModel.IsFlashlightTurnedOn);

            bindingSet.Bind(_scannerView)
                .For(v => v.CodeDetectedCommand)
                .To(vm => vm.EnterNumberFromScanCommand);

            bindingSet.Bind(_flashLightImageButton)
                .For(v => v.BindClick())
                .To(vm => vm.ScannerViewModel.ToggleFlashlightCommand);

            // The flashlight button is shown only when the view model reports flashlight support.
            bindingSet.Bind(_flashLightImageButton)
                .For(v => v.BindVisible())
                .To(vm => vm.ScannerViewModel.IsFlashlightSupported);

            // The button's Selected state follows the flashlight flag, letting its drawable show
            // on or off.
            bindingSet.Bind(_flashLightImageButton)
                .For(v => v.Selected)
                .To(vm => vm.ScannerViewModel.IsFlashlightTurnedOn);

            // With no For, the title goes to the text view's default binding target.
            bindingSet.Bind(_scanProductTextView).To(vm => vm.Title);
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            // Touches that no child view consumed reach the activity here and are handed to the
            // scanner view, whose return value becomes the activity's result.
            return _scannerView.OnTouchEvent(e);
        }

        protected override void InitView()
        {
            base.InitView();

            InitScannerView();

            _enterManuallyButton = FindViewById<Button>(Resource.Id.enterManuallyButton);
            _closeButton = FindViewById<Button>(Resource.Id.closeButton);
            _scanProductTextView = FindViewById<TextView>(Resource.Id.scanProductTextView);
        }

        private void InitScannerView()
        {
            // Only these two barcode formats are given to the scanner.
            var scanTypes = new[] { Xamarin.Google.MLKit.Vision.Barcode.Common.Barcode.FormatCode128, Xamarin.Google.MLKit.Vision.Barcode.Common.Barcode.FormatEan13 };
            _scannerView = FindViewById<ScannerView>(Resource.Id.scannerView);
            _scannerView.Initialize(scanTypes);

            _flashLightImageButton = FindViewById<ImageButton>(Resource.Id.flashLightImageButton);

            _globalLayoutListener = new GlobalLayoutListener(OnGlobalLayout);
            // The border depends on the measured position of the manual-entry button, so it is set
            // in the layout callback rather than here.
            _scannerView.ViewTreeObserver.AddOnGlobalLayoutListener(_globalLayoutListener);

            _scannerView?.StartAnalyzing();
        }

        private void OnGlobalLayout()
        {
            // The border sits above the button by its height plus the normal margin; for example,
            // a Y of 1600, a height of 120 and a margin of 16 give 1464. GetY is a float and the
            // cast truncates it.
            _scannerView.SetCaptureBorderBottomY((int)_enterManuallyButton.GetY()
                - _enterManuallyButton.MeasuredHeight
                - Resource.Dimension.normalMargin.GetIntDimen());

            // Removing the listener makes the border computation run only once, on the first
            // layout.
            _scannerView.ViewTreeObserver.RemoveOnGlobalLayoutListener(_globalLayoutListener);
        }

        private void InvalidateScannerState(bool isFromBackground)
        {
            // An empty back stack means no fragment is shown above the scanner, so analysis
            // resumes; otherwise it stops, passing the background flag on.
            if (SupportFragmentManager.BackStackEntryCount == 0)
            {
                _scannerView?.StartAnalyzing();

                return;
            }

            _scannerView?.StopAnalyzing(isFromBackground);
        }
    }

    /// <summary>
    /// Shortcut for scan view models that use the non-generic base, with the result type fixed to
    /// bool.
    /// </summary>
    public abstract class BaseGenericSearchByScanActivity<TViewModel> : BaseGenericSearchByScanActivity<TViewModel, bool>
        where TViewModel : BaseSearchByScanViewModel
    {

    }
}
