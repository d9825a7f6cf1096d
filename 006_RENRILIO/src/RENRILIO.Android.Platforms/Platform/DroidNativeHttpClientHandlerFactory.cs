/*
 * Builds the app's HTTP message handler: the Android native handler on Lollipop or later, a
 * managed one on older versions, both with gzip and deflate decompression.
 */
using System.Net;
using System.Net.Http;
using Android.OS;
using Xamarin.Android.Net;

namespace RENRILIO.Platforms.Droid.Platform
{
	public class DroidNativeHttpClientHandlerFactory : INativeHttpClientHandlerFactory
    {
        public HttpMessageHandler Create(bool enableDebugTracing = false)
        {
            HttpClientHandler nativeHandler = Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop
                ? new AndroidClientHandler()
                : new HttpClientHandler();

            nativeHandler.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;

            // With tracing on, the configured handler is wrapped, so decompression still applies
            // underneath the logging layer.
            return !enableDebugTracing
                ? nativeHandler
                : new HttpLoggingHandler(nativeHandler);
        }
    }
}
