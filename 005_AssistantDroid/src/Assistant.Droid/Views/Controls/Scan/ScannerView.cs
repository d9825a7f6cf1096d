/*
 * Hosts a CameraX preview with ML Kit barcode detection, a capture-border overlay and a
 * tap-to-focus indicator, and reports detected codes through CodeDetectedCommand. Initialize
 * builds the child views, reads the back camera's zoom limit and creates the scanner, then
 * StartScanning requests the camera provider. Once the provider is ready, CameraCallback binds
 * preview and image analysis to the current activity's lifecycle. Frames are analysed only when
 * IsAnalyzing is on and IsScanStopped is off, and both setters push that result to the analyzer.
 * Release cancels pending debounced work, stops the camera and sets _isReleased, which stops
 * further border animations.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Hardware.Camera2;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Camera.Core;
using AndroidX.Camera.Lifecycle;
using AndroidX.Camera.View;
using AndroidX.Core.Content;
using AndroidX.Lifecycle;
using Assistant.Data.Entities.Scanner;
using Assistant.Droid.Animations;
using Assistant.Droid.Common.Scanner;
using Assistant.Droid.Extensions;
using Assistant.Droid.Listeners;
using Assistant.Utils;
using RENRILIO.Commands;
using RENRILIO.DeviceServices.Managers;
using RENRILIO.IoC.Abstract;
using RENRILIO.UI.Platforms.Droid.Extensions;
using Google.Common.Util.Concurrent;
using Java.Lang;
using Java.Util.Concurrent;
using JetBrains.Annotations;
using Microsoft.Maui.ApplicationModel;
using Xamarin.Google.MLKit.Vision.BarCode;
using Xamarin.Google.MLKit.Vision.Barcode.Common;
using ICamera = AndroidX.Camera.Core.ICamera;
using Object = Java.Lang.Object;

namespace Assistant.Droid.Views.Controls.Scan
{
    [Register("Assistant.ScannerView")]
    public class ScannerView : FrameLayout, ScaleGestureDetector.IOnScaleGestureListener, ZoomSuggestionOptions.IZoomCallback
    {
        private const int DefaultMaxZoom = 14;
        private const int DebouncerDelayToResetFrame = 1000;
        private const int ViewBoundsAnimationDuration = 200;
        private const int FocusViewAnimationDuration = 300;
        private const int FocusViewAnimationStartDelay = 2000;
        /// <summary>
        /// Scales the camera's maximum digital zoom down for both pinch zoom and ML Kit zoom
        /// suggestions; a reported maximum of 10 gives a limit of 7.
        /// </summary>
        private const float MaxZoomScaleFactor = 0.7f;
        
        private readonly Debouncer _debouncer = Debouncer.Create();
        private float _maxZoomValue;
        /// <summary>
        /// Running zoom ratio built up across pinch gestures, kept between 0.1 and _maxZoomValue by
        /// OnScale.
        /// </summary>
        private float _scaleFactor = 1.0f;
        private ScaleGestureDetector _scaleDetector;
        private IBarcodeScanner _barcodeScanner;
        private IExecutorService _cameraExecutor;
        private IListenableFuture _cameraFuture;
        private ICamera _camera;
        private ViewBoundsAnimation _animation;
        private View _focusView;
        private PreviewView _previewView;
        private CaptureBorderView _captureBorderView;
        private BarcodeAnalyzer _barcodeAnalyzer;
        /// <summary>
        /// Set by Release; once true, no further border animations are scheduled.
        /// </summary>
        private bool _isReleased;
        private bool _isFlashlightTurnedOn;
        /// <summary>
        /// Bottom edge of the default capture border in view pixels. A value of zero or less means
        /// it has not been supplied, and the border is left where it is.
        /// </summary>
        private int _captureBorderBottomY;
        private bool _isScanInProgress;
        private bool _isAnalyzing;

        private bool _useAnimations;

        private bool _isScanStopped;

        protected ScannerView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public ScannerView([NotNull] Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(
            context, attrs, defStyleAttr, defStyleRes)
        {
        }

        public ScannerView([NotNull] Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs,
            defStyleAttr)
        {
        }

        public ScannerView([NotNull] Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ScannerView([NotNull] Context context) : base(context)
        {
        }

        public bool IsScanInProgress
        {
            get => _isScanInProgress;
            set
            {
                _isScanInProgress = value;

                if (_captureBorderView != null)
                {
                    _captureBorderView.Visibility = _isScanInProgress ? ViewStates.Gone : ViewStates.Visible;
                }
            }
        }

        public bool IsScanStopped
        {
            get => _isScanStopped;
            set
            {
                // This setter and the IsAnalyzing setter feed the same analyzer flag. Frames are
                // analysed only while analysing is on and scanning is not stopped, and the
                // analyzer created later in CameraCallback starts from the same combination.
                _isScanStopped = value;
                
                if(_barcodeAnalyzer != null)
                {
                    _barcodeAnalyzer.IsAnalyzing = IsAnalyzing && !_isScanStopped;
                }
            }
        }

        public bool IsAnalyzing
        {
            get => _isAnalyzing;
            private set
            {
                _isAnalyzing = value;

                if (_barcodeAnalyzer != null)
                {
                    _barcodeAnalyzer.IsAnalyzing = _isAnalyzing && !_isScanStopped;
                }
            }
        }

        public bool IsFlashlightTurnedOn
        {
            get => _isFlashlightTurnedOn;
            set
            {
                // Unchanged values are skipped, so the torch is switched only on a real change;
                // switching it needs a bound camera.
                if (value == _isFlashlightTurnedOn) return;
                _isFlashlightTurnedOn = value;
                ToggleFlashlight(value);
            }
        }

        public ISafeAsyncCommand<ScanResultEntity> CodeDetectedCommand { get; set; }
        
        public bool UseAnimations
        {
            get => _useAnimations;
            set => _useAnimations = value;
        }

        public void StartAnalyzing()
        {
            // A null executor means the camera is not running, either never started or torn down
            // by StopScanning. The full start path then runs, and it also turns analysing on.
            if (_cameraExecutor == null)
            {
                StartScanning();

                return;
            }

            if (IsAnalyzing) return;

            IsAnalyzing = true;
        }

        public void StopAnalyzing(bool isFromBackground)
        {
            // Coming from the background releases the whole camera pipeline; otherwise only
            // analysis pauses and the preview keeps running.
            if (isFromBackground)
            {
                StopScanning();

                return;
            }

            IsAnalyzing = false;
        }

        public void SetCaptureBorderBottomY(int captureBorderBottomY)
        {
            _captureBorderBottomY = captureBorderBottomY;
            
            ResetCaptureBorderLayoutParameters();
        }

        public void Initialize(int[] formats)
        {
            // Children are added focus indicator first, then preview, then border. The focus
            // view's TranslationZ lets it draw above the preview even though the preview is added
            // later. The method ends by starting the camera.
            _focusView = new View(Context)
            {
                TranslationZ = Resource.Dimension.common_small_elevation_dimen.GetIntDimen(),
                Alpha = 0.0f
            };
            _focusView.SetBackgroundResource(Resource.Drawable.item_scan_indicator);
            var params1 = new LayoutParams(Resource.Dimension.item_scan_indicator_size.GetIntDimen(),
                Resource.Dimension.item_scan_indicator_size.GetIntDimen());
            AddView(_focusView, params1);

            _previewView = new PreviewView(Context);
            _previewView.SetBackgroundResource(Resource.Color.black);
            _previewView.SetImplementationMode(PreviewView.ImplementationMode.Compatible);
            AddView(_previewView, new LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent));

            _captureBorderView = new CaptureBorderView(Context);
            AddView(_captureBorderView, new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent));

            InitializeCamera(formats);
        }

        private void InitializeCamera(int[] formats)
        {
            InitializeCameraCharacteristics();

            // formats must hold at least one entry. The first is passed on its own and the rest as
            // extra formats, so an empty array throws here.
            var options = new BarcodeScannerOptions.Builder()
                .SetBarcodeFormats(formats.First(), formats.Skip(1).ToArray())
                .SetZoomSuggestionOptions(new ZoomSuggestionOptions.Builder(this)
                    .SetMaxSupportedZoomRatio(_maxZoomValue)
                    .Build())
                .Build();
            _barcodeScanner = BarcodeScanning.GetClient(options);

            StartScanning();
        }

        private void InitializeCameraCharacteristics()
        {
            // Returns the characteristics of the first camera whose lens faces back, or null if
            // none does.
            CameraCharacteristics GetBackCameraCharacteristics(CameraManager manager, string[] cameraIds)
            {
                foreach (var cameraId in cameraIds)
                {
                    var cameraCharacteristics = manager.GetCameraCharacteristics(cameraId);
                    var lensFacing = cameraCharacteristics.Get(CameraCharacteristics.LensFacing)
                        .JavaCast<Integer>()?.IntValue();
                    if (lensFacing == (int)LensFacing.Back)
                    {
                        return cameraCharacteristics;
                    }
                }

                return null;
            }

            try
            {
                var cameraManager = (CameraManager)Context.GetSystemService(Context.CameraService);

                var cameraIds = cameraManager.GetCameraIdList();

                var backCameraCharacteristics = GetBackCameraCharacteristics(cameraManager, cameraIds);

                var maxDigitalZoom = backCameraCharacteristics.Get(CameraCharacteristics.ScalerAvailableMaxDigitalZoom);

                // With no reported maximum, DefaultMaxZoom is used, so the limit becomes 14 × 0.7
                // = 9.8.
                var maxZoom = maxDigitalZoom == null
                    ? DefaultMaxZoom
                    : maxDigitalZoom.JavaCast<Float>().FloatValue();

                _maxZoomValue = maxZoom * MaxZoomScaleFactor;
            }
            catch
            {
                // Any failure, including a missing back camera that makes the lookup above throw
                // on null, falls back to 9.8, the same result as DefaultMaxZoom ×
                // MaxZoomScaleFactor.
                _maxZoomValue = 9.8f;
            }
        }

        private void ResetCaptureBorderLayoutParameters()
        {
            // The default border rectangle is derived from the bottom Y, so nothing happens until
            // SetCaptureBorderBottomY has supplied a positive value.
            if(_isReleased || _captureBorderBottomY <= 0) return;
            
            // Posted to the main thread so view measurements and the animation are handled there,
            // whatever thread calls this.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                var hMargin = Resource.Dimension.large_horizontal_margin.GetIntDimen();
                // The default border is a band ending at _captureBorderBottomY, with
                // scanner_margin_bottom as its height, inset by large_horizontal_margin on both
                // sides of the preview width. For example, a bottom of 1200 and a margin of 400
                // give a top of 800.
                var top = _captureBorderBottomY - Resource.Dimension.scanner_margin_bottom.GetIntDimen();
                var right = _previewView.MeasuredWidth - Resource.Dimension.large_horizontal_margin.GetIntDimen();
                var bottom = _captureBorderBottomY;

                // Any running bounds animation is cancelled first, so two animations never drive
                // the border at once.
                if (_animation != null)
                {
                    _animation?.Cancel();
                    _animation = null;
                }

                _animation = new ViewBoundsAnimation(_captureBorderView, new Rect(hMargin, top, right, bottom));
                _animation.Duration = ViewBoundsAnimationDuration;

                _captureBorderView.StartAnimation(_animation);
            });
        }
        
        private void SetCaptureBorderLayoutParameters(Rect rect)
        {
            if (_isReleased) return;
            
            MainThread.BeginInvokeOnMainThread(() =>
            {
                if (_animation != null)
                {
                    _animation?.Cancel();
                    _animation = null;
                }

                _animation = new ViewBoundsAnimation(_captureBorderView, rect);
                _animation.Duration = ViewBoundsAnimationDuration;

                _captureBorderView.StartAnimation(_animation);
            });
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            // Pinch handling depends on _scaleDetector, which StartScanning creates.
            return _scaleDetector.OnTouchEvent(e);
        }

        public void Release()
        {
            // Cancelling the debouncer first stops a pending animated detection from being
            // reported after release.
            _debouncer.Cancel();
            StopScanning();
            _isReleased = true;
        }

        public bool OnScale(ScaleGestureDetector detector)
        {
            // Zoom builds up across gestures. A factor of 2.0 and a gesture scale of 1.5 give 3.0,
            // which is then clamped to between 0.1 and _maxZoomValue before it is sent to the
            // camera.
            _scaleFactor *= detector.ScaleFactor;
            _scaleFactor = System.Math.Max(0.1f, System.Math.Min(_scaleFactor, _maxZoomValue));

            _camera.CameraControl.SetZoomRatio(_scaleFactor);
            return true;
        }

        public void HandleScanningStatusOnResume(bool isFromBackground, Action<bool> invalidateScannerStateAction)
        {
            // The permission result arrives in a continuation, so the callback is posted to the UI
            // thread. When permission is denied, the callback is never invoked.
            PermissionsHandler
                .RequestPermissionsAsync()
                .ContinueWith(permissionGrantedRequest =>
                {
                    if (permissionGrantedRequest.Result)
                    {
                        BaseCompositionRoot
                            .Container
                            .Resolve<IOnUiThreadRunner>()
                            .Run(() => { invalidateScannerStateAction.Invoke(isFromBackground); });
                    }
                });
        }

        public bool OnScaleBegin(ScaleGestureDetector detector)
        {
            return true;
        }

        public void OnScaleEnd(ScaleGestureDetector detector)
        {
        }

        /// <summary>
        /// ML Kit zoom suggestions are acknowledged but not applied; zoom changes only through
        /// pinch gestures in OnScale.
        /// </summary>
        public bool SetZoom(float p0)
        {
            return true;
        }

        private void CameraCallback()
        {
            // Posted to the preview so it runs after layout, when MeasuredWidth and MeasuredHeight
            // can serve as the target analysis resolution.
            _previewView?.Post(() =>
            {
                var cameraProvider = _cameraFuture?.Get() as ProcessCameraProvider;

                if (cameraProvider == null) return;

                var targetResolution = new Size(_previewView.MeasuredWidth, _previewView.MeasuredHeight);

                var previewBuilder = new Preview.Builder();
                var preview = previewBuilder.Build();
                preview.SetSurfaceProvider(_previewView.SurfaceProvider);


                // KeepOnlyLatest drops frames that arrive while the analyzer is busy instead of
                // queuing them.
                var imageAnalysis = new ImageAnalysis.Builder()
                    .SetBackpressureStrategy(ImageAnalysis.StrategyKeepOnlyLatest)
                    .SetTargetResolution(targetResolution)
                    .Build();

                // A new analyzer is made for every bind and seeded with the combined analysing
                // flag.
                _barcodeAnalyzer = new BarcodeAnalyzer(_barcodeScanner, OnBarcodeDetected) { IsAnalyzing = _isAnalyzing && !_isScanStopped };
                imageAnalysis.SetAnalyzer(_cameraExecutor, _barcodeAnalyzer);

                CameraSelector cameraToUse = SelectCamera(cameraProvider);

                try
                {
                    // Unbinding first ensures that only this preview and analysis pair is bound.
                    cameraProvider.UnbindAll();

                    if (!(Microsoft.Maui.ApplicationModel.Platform.CurrentActivity is ILifecycleOwner lifecycle))
                    {
                        throw new System.Exception("Unable to find lifecycle owner");
                    }

                    var viewPort = _previewView.GetViewPort((int)_previewView.Rotation);

                    // A null viewport returns before binding, so no camera is bound and the
                    // capture border is not reset on this pass.
                    if (viewPort == null)
                    {
                        return;
                    }

                    _camera = cameraProvider.BindToLifecycle(lifecycle, cameraToUse, preview, imageAnalysis);

                    _previewView.SetOnTouchListener(new ViewOnTouchListener(PreviewViewTouched));
                }
                catch (System.Exception e)
                {
                    Log.Debug(nameof(CameraCallback), "Use case binding failed", e);
                }

                ResetCaptureBorderLayoutParameters();
            });
        }

        private void OnBarcodeDetected(Barcode barcode, Image image)
        {
            // Animated mode first moves the border onto the barcode and reports it later;
            // otherwise the result is reported at once.
            if (UseAnimations)
            {
                ScanDetectedWithAnimation(barcode, image);
                return;
            }

            ScanDetectedNoAnimation(barcode);
        }

        private bool PreviewViewTouched(View view, MotionEvent motionEvent)
        {
            switch (motionEvent.Action)
            {
                // Returning true on Down is what lets the listener receive the matching Up.
                case MotionEventActions.Down:
                    return true;

                case MotionEventActions.Up:
                    var factory = _previewView.MeteringPointFactory;
                    var autoFocusPoint = factory.CreatePoint(motionEvent.GetX(), motionEvent.GetY());
                    var action = new FocusMeteringAction.Builder(autoFocusPoint).Build();
                    _camera.CameraControl.StartFocusAndMetering(action);

                    ShowFocusView(motionEvent.GetX(), motionEvent.GetY());
                    return true;

                default:
                    return false;
            }
        }

        private void ToggleFlashlight(bool isEnabled)
        {
            _camera.CameraControl.EnableTorch(isEnabled);
        }

        private void ShowFocusView(float x, float y)
        {
            // Centres the indicator on the touch point: a 48 px wide view touched at x 300 lands
            // at 276. It then shows fully and fades over 300 ms after a 2000 ms delay.
            var focusViewX = x - _focusView.Width / 2;
            var focusViewY = y - _focusView.Height / 2;

            _focusView.SetX(focusViewX);
            _focusView.SetY(focusViewY);

            _focusView.Alpha = 1.0f;
            _focusView
                .Animate()
                .Alpha(0.0f)
                .SetDuration(FocusViewAnimationDuration)
                .SetStartDelay(FocusViewAnimationStartDelay)
                .Start();
        }

        public void StartScanning()
        {
            _cameraExecutor = Executors.NewSingleThreadExecutor();
            _cameraFuture = ProcessCameraProvider.GetInstance(Context);
            _cameraFuture.AddListener(new Java.Lang.Runnable(CameraCallback), ContextCompat.GetMainExecutor(Context));

            _scaleDetector = new ScaleGestureDetector(Context, this);

            IsAnalyzing = true;
        }

        private void StopScanning()
        {
            // The provider is unbound and disposed before the future is cancelled, because
            // ClearCameraProvider reads the provider from that future. The null executor left
            // behind makes StartAnalyzing restart fully.
            _cameraExecutor?.Shutdown();
            _cameraExecutor?.Dispose();
            _cameraExecutor = null;

            ClearCameraProvider();

            _cameraFuture?.Cancel(true);
            _cameraFuture?.Dispose();
            _cameraFuture = null;

            IsAnalyzing = false;
        }

        private CameraSelector SelectCamera(ProcessCameraProvider cameraProvider)
        {
            // Prefers the back camera, falls back to the front one, and throws when neither
            // exists.
            if (cameraProvider.HasCamera(CameraSelector.DefaultBackCamera))
            {
                return new CameraSelector.Builder()
                    .RequireLensFacing(CameraSelector.LensFacingBack)
                    .Build();
            }

            if (cameraProvider.HasCamera(CameraSelector.DefaultFrontCamera))
            {
                return new CameraSelector.Builder()
                    .RequireLensFacing(CameraSelector.LensFacingFront)
                    .Build();
            }

            throw new NotSupportedException("Camera not exists");
        }

        private void ClearCameraProvider()
        {
            try
            {
                var cameraProvider = _cameraFuture?.Get() as ProcessCameraProvider;
                if (cameraProvider == null) return;
                cameraProvider.UnbindAll();
                cameraProvider.Dispose();
            }
            catch (System.Exception e)
            {
                Log.Debug("ScanFragment-" + nameof(ClearCameraProvider), e.ToString());
            }
        }

        private void ScanDetectedNoAnimation(Barcode barcode)
        {
            var scanResultEntity = new ScanResultEntity(barcode.RawValue, barcode.Format.ToScanFormat());

            CodeDetectedCommand?.Execute(scanResultEntity);
        }

        private void ScanDetectedWithAnimation(Barcode barcode, Image image)
        {
            // The frame's width axis is mapped onto the preview's height, and its height onto the
            // preview's width. With a 1080×1920 preview and a 640×480 image, top and bottom scale
            // by 1920/640 = 3 and left and right by 1080/480 = 2.25. A box left of 100 and top of
            // 200 therefore become 225 and 600.
            var widthScaleFactor = (float)_previewView.Height / image.Width;
            var heightScaleFactor = (float)_previewView.Width / image.Height;

            var rect = new Rect(
                (int)(barcode.BoundingBox.Left * heightScaleFactor),
                (int)(barcode.BoundingBox.Top * widthScaleFactor),
                (int)(barcode.BoundingBox.Right * heightScaleFactor),
                (int)(barcode.BoundingBox.Bottom * widthScaleFactor));

            // Boxes shorter than small_capture_border_width are padded by small_horizontal_margin
            // above and below; taller boxes are used as they are.
            var captureBorderRect = rect.Height() < Resource.Dimension.small_capture_border_width.GetIntDimen()
                ? new Rect(rect.Left, rect.Top - Resource.Dimension.small_horizontal_margin.GetIntDimen(), rect.Right,
                    rect.Bottom + Resource.Dimension.small_horizontal_margin.GetIntDimen())
                : rect;

            SetCaptureBorderLayoutParameters(captureBorderRect);

            // Through the debouncer with DebouncerDelayToResetFrame (1000 ms): the border returns
            // to its default band, and after a further 300 ms this detection's barcode is
            // reported.
            _debouncer.DebounceAsync(async () =>
            {
                ResetCaptureBorderLayoutParameters();
                await System.Threading.Tasks.Task.Delay(FocusViewAnimationDuration);

                var scanResultEntity = new ScanResultEntity(barcode.RawValue, barcode.Format.ToScanFormat());

                CodeDetectedCommand?.Execute(scanResultEntity);
            }, DebouncerDelayToResetFrame);
        }
    }
}
