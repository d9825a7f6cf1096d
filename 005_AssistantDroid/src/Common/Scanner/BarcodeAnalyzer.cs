/*
 * Feeds CameraX analysis frames to an ML Kit barcode scanner and reports the first barcode with a
 * non-empty raw value to a callback. A frame is skipped while IsAnalyzing is false or within 2.5
 * seconds of the last scan that started. Every frame, processed or skipped, has its proxy closed
 * in the finally block, and CameraX needs that close before it delivers the next frame. The
 * callback receives the barcode together with the camera image before the proxy is closed.
 */
using Android.App;
using Android.Media;
using Android.Util;
using AndroidX.Camera.Core;
using Assistant.Droid.Extensions;
using RENRILIO.Extensions;
using Java.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using TaskExtensions = Assistant.Droid.Extensions.TaskExtensions;

namespace Assistant.Droid.Common.Scanner
{
    public class BarcodeAnalyzer : Java.Lang.Object, ImageAnalysis.IAnalyzer
    {
        private readonly Xamarin.Google.MLKit.Vision.BarCode.IBarcodeScanner _barcodeScanner;
        private readonly Action<Xamarin.Google.MLKit.Vision.Barcode.Common.Barcode, Image> _barcodeDetectedAction;
        /// <summary>
        /// Set far in the past so the first frame is never throttled.
        /// </summary>
        private DateTime _lastAnalysis = DateTime.UtcNow.AddYears(-99);

        public BarcodeAnalyzer(
            Xamarin.Google.MLKit.Vision.BarCode.IBarcodeScanner barcodeScanner,
            Action<Xamarin.Google.MLKit.Vision.Barcode.Common.Barcode, Image> barcodeDetectedAction)
        {
            _barcodeScanner = barcodeScanner;
            _barcodeDetectedAction = barcodeDetectedAction;
        }

        /// <summary>
        /// Setting this to false pauses scanning without detaching the analyzer; incoming frames
        /// are closed unread.
        /// </summary>
        private bool _isAnalyzing = true;

        public bool IsAnalyzing
        {
            get => _isAnalyzing;
            set => _isAnalyzing = value;
        }

        /// <summary>
        /// Declared async void because the interface method returns void. Exceptions cannot reach a
        /// caller, so they are caught here and passed to the Handle extension.
        /// </summary>
        public async void Analyze(IImageProxy imageProxy)
        {
            try
            {
                if (!IsAnalyzing)
                {
                    return;
                }

                // The timestamp is taken before processing begins. A frame 1 s after a scan
                // started returns early, while one at 2.6 s is analyzed even if the earlier scan
                // has not finished.
                if ((DateTime.UtcNow - _lastAnalysis).TotalMilliseconds < 2500)
                {
                    return;
                }

                _lastAnalysis = DateTime.UtcNow;

                var imgProxy = imageProxy.Image;

                // Awaiting here keeps the proxy open until ML Kit finishes, because the finally
                // block runs only after this completes.
                var visionResult = await _barcodeScanner.Process(imgProxy, imageProxy.ImageInfo.RotationDegrees).ToAwaitableTask<Java.Lang.Object>();

                Xamarin.Google.MLKit.Vision.Barcode.Common.Barcode barCode =
                    ProcessBarcodeResult(visionResult).ToArray().FirstOrDefault();
                if (barCode != null && barCode.RawValue.IsNotEmpty())
                {
                    // The image still belongs to the open proxy at this point and is closed as
                    // soon as the callback returns, so the callback must finish using it
                    // synchronously.
                    _barcodeDetectedAction(barCode, imgProxy);
                }
            }
            catch (Exception ex)
            {
                ex.Handle();
            }
            finally
            {
                SafeCloseImageProxy(imageProxy);
            }
        }

        /// <summary>
        /// Lazily yields each barcode from the Java list and logs its display and raw text lengths.
        /// A null or empty result yields nothing, and Analyze keeps only the first barcode.
        /// </summary>
        private static IEnumerable<Xamarin.Google.MLKit.Vision.Barcode.Common.Barcode> ProcessBarcodeResult(Java.Lang.Object result)
        {
            if (result == null)
            {
                yield break;
            }

            var visionBarcodeValue = result.JavaCast<ArrayList>();

            if (visionBarcodeValue.IsEmpty)
            {
                yield break;
            }

            foreach (var item in visionBarcodeValue.ToArray())
            {
                var barCode = item.JavaCast<Xamarin.Google.MLKit.Vision.Barcode.Common.Barcode>();
                var displayText = barCode.DisplayValue;
                var rawText = barCode.RawValue;

                Log.Warn("DETECTED", $"Diplay length: {displayText?.Length ?? 0}, Raw length: {rawText?.Length ?? 0}");
                yield return barCode;
            }
        }

        private void SafeCloseImageProxy(IImageProxy proxy)
        {
            try
            {
                // ObjectDisposedException and ArgumentException from Close are swallowed. Any
                // other exception propagates out of the finally block.
                proxy?.Close();
            }
            catch (ObjectDisposedException)
            {
            }
            catch (ArgumentException)
            {
            }
        }
    }
}
