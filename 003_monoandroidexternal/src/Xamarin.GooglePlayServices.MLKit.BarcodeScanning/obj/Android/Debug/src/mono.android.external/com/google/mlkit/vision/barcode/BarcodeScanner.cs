using System;
using Android.Runtime;

namespace Xamarin.Google.MLKit.Vision.BarCode {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.google.mlkit.vision.barcode']/interface[@name='BarcodeScanner']"
	[Register ("com/google/mlkit/vision/barcode/BarcodeScanner", "", typeof (global::Xamarin.Google.MLKit.Vision.BarCode.IBarcodeScannerInvoker))]
	public partial interface IBarcodeScanner : global::Android.Gms.Common.Apis.IOptionalModuleApi, IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable, global::Xamarin.Google.MLKit.Vision.Interfaces.IDetector, global::AndroidX.Lifecycle.ILifecycleObserver, global::Java.IO.ICloseable
	{
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mlkit.vision.barcode']/interface[@name='BarcodeScanner']/method[@name='close' and count(parameter)=0]"
		[Register ("close", "()V", "GetCloseHandler:Xamarin.Google.MLKit.Vision.BarCode.IBarcodeScannerInvoker, Xamarin.GooglePlayServices.MLKit.BarcodeScanning")]
		new void Close ();
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mlkit.vision.barcode']/interface[@name='BarcodeScanner']/method[@name='process' and count(parameter)=1 and parameter[1][@type='com.google.android.odml.image.MlImage']]"
		[Register ("process", "(Lcom/google/android/odml/image/MlImage;)Lcom/google/android/gms/tasks/Task;", "GetProcess_Lcom_google_android_odml_image_MlImage_Handler:Xamarin.Google.MLKit.Vision.BarCode.IBarcodeScannerInvoker, Xamarin.GooglePlayServices.MLKit.BarcodeScanning")]
		global::Android.Gms.Tasks.Task Process (global::Xamarin.Google.Android.Odml.Image.MlImage p0);
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mlkit.vision.barcode']/interface[@name='BarcodeScanner']/method[@name='process' and count(parameter)=1 and parameter[1][@type='com.google.mlkit.vision.common.InputImage']]"
		[Register ("process", "(Lcom/google/mlkit/vision/common/InputImage;)Lcom/google/android/gms/tasks/Task;", "GetProcess_Lcom_google_mlkit_vision_common_InputImage_Handler:Xamarin.Google.MLKit.Vision.BarCode.IBarcodeScannerInvoker, Xamarin.GooglePlayServices.MLKit.BarcodeScanning")]
		global::Android.Gms.Tasks.Task Process (global::Xamarin.Google.MLKit.Vision.Common.InputImage p0);
		
	}
}
