/*
 * Binds the Java ZoomSuggestionOptions type, its nested Builder and its ZoomCallback interface to
 * managed code. Managed calls go through a static JniPeerMembers table to the Java method named by
 * each signature string, and each returned local reference is wrapped by GetObject with
 * TransferLocalRef. For Java calls into the managed side, static n_ methods look up the managed
 * peer and call its method. The Get...Handler methods create and cache those callback delegates,
 * and the Register attributes name them. A Java object implementing the callback is reached
 * through an invoker that holds a global class reference until it is disposed.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Xamarin.Google.MLKit.Vision.BarCode {
	
	[global::Android.Runtime.RegisterAttribute ("com/google/mlkit/vision/barcode/ZoomSuggestionOptions", DoNotGenerateAcw=true)]
	public class ZoomSuggestionOptions : global::Java.Lang.Object {
		
		/// <summary>
		/// One table per class, keyed by the JNI class name; class_ref, ThresholdClass and
		/// JniPeerMembers all read from it, so method ids are resolved against this Java class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/mlkit/vision/barcode/ZoomSuggestionOptions", typeof (ZoomSuggestionOptions));
		
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}
		
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}
		
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}
		
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}
		
		/// <summary>
		/// Wraps an existing Java reference; transfer decides whether the wrapper takes over that
		/// reference or leaves it with the caller.
		/// </summary>
		protected ZoomSuggestionOptions (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
		
		[global::Android.Runtime.RegisterAttribute ("zza", "()F", "")]
		public unsafe float Zza ()
		{
			const string __id = "zza.()F";
			try {
				// Calls the Java method nonvirtually with no arguments (null argument pointer) and
				// returns its float result.
				return _members.InstanceMethods.InvokeNonvirtualSingleMethod (__id, this, null);
			} finally {
			}
		}
		
		[global::Android.Runtime.RegisterAttribute ("zzb", "()Lcom/google/mlkit/vision/barcode/ZoomSuggestionOptions$ZoomCallback;", "")]
		public unsafe global::Xamarin.Google.MLKit.Vision.BarCode.ZoomSuggestionOptions.IZoomCallback Zzb ()
		{
			const string __id = "zzb.()Lcom/google/mlkit/vision/barcode/ZoomSuggestionOptions$ZoomCallback;";
			try {
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// The JNI call returns a local reference; TransferLocalRef lets GetObject take it
				// over, so the caller must not delete it.
				return global::Java.Lang.Object.GetObject<global::Xamarin.Google.MLKit.Vision.BarCode.ZoomSuggestionOptions.IZoomCallback> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
		
		[global::Android.Runtime.RegisterAttribute ("com/google/mlkit/vision/barcode/ZoomSuggestionOptions$Builder", DoNotGenerateAcw=true)]
		public class Builder : global::Java.Lang.Object {
			
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/mlkit/vision/barcode/ZoomSuggestionOptions$Builder", typeof (Builder));
			
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}
			
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
			
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}
			
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}
			
			protected Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}
			
			[global::Android.Runtime.RegisterAttribute (".ctor", "(Lcom/google/mlkit/vision/barcode/ZoomSuggestionOptions$ZoomCallback;)V", "")]
			public unsafe Builder (global::Xamarin.Google.MLKit.Vision.BarCode.ZoomSuggestionOptions.IZoomCallback p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				const string __id = "(Lcom/google/mlkit/vision/barcode/ZoomSuggestionOptions$ZoomCallback;)V";
				
				// A handle that is already set means a Java object is already bound, so the body
				// returns early rather than create a second instance.
				if (Handle != IntPtr.Zero)
					return;
				
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null callback becomes a null Java reference. Any other value is cast to
					// Java.Lang.Object, which throws InvalidCastException if the implementation
					// does not derive from it.
					__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
					// The runtime type is passed so that construction takes this wrapper's actual
					// type into account.
					var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
					// The new reference must be bound to this wrapper before FinishCreateInstance
					// completes construction against it.
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					// Keeps the callback wrapper alive until the Java constructor has received its
					// handle.
					GC.KeepAlive (p0);
				}
			}
			
			static Delegate cb_build;
#pragma warning disable 0169
			/// <summary>
			/// Builds the delegate on the first request and returns the cached one afterwards;
			/// Build's Register attribute names this method.
			/// </summary>
			static Delegate GetBuildHandler ()
			{
				if (cb_build == null)
					cb_build = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Build);
				return cb_build;
			}
			
			/// <summary>
			/// Handles a call from Java: finds the managed Builder for native__this without taking
			/// over that reference, calls Build (possibly overridden), and returns a fresh local
			/// reference to the result.
			/// </summary>
			static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
			{
				global::Xamarin.Google.MLKit.Vision.BarCode.ZoomSuggestionOptions.Builder __this = global::Java.Lang.Object.GetObject<global::Xamarin.Google.MLKit.Vision.BarCode.ZoomSuggestionOptions.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.Build ());
			}
#pragma warning restore 0169
			
			static Delegate cb_setMaxSupportedZoomRatio_F;
#pragma warning disable 0169
			static Delegate GetSetMaxSupportedZoomRatio_FHandler ()
			{
				if (cb_setMaxSupportedZoomRatio_F == null)
					cb_setMaxSupportedZoomRatio_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_L) n_SetMaxSupportedZoomRatio_F);
				return cb_setMaxSupportedZoomRatio_F;
			}
			
			/// <summary>
			/// Same path as n_Build, except that the float from Java is passed through to
			/// SetMaxSupportedZoomRatio.
			/// </summary>
			static IntPtr n_SetMaxSupportedZoomRatio_F (IntPtr jnienv, IntPtr native__this, float maxSupportedZoomRatio)
			{
				global::Xamarin.Google.MLKit.Vision.BarCode.ZoomSuggestionOptions.Builder __this = global::Java.Lang.Object.GetObject<global::Xamarin.Google.MLKit.Vision.BarCode.ZoomSuggestionOptions.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.SetMaxSupportedZoomRatio (maxSupportedZoomRatio));
			}
#pragma warning restore 0169
			
			[global::Android.Runtime.RegisterAttribute ("build", "()Lcom/google/mlkit/vision/barcode/ZoomSuggestionOptions;", "GetBuildHandler")]
			public virtual unsafe global::Xamarin.Google.MLKit.Vision.BarCode.ZoomSuggestionOptions Build ()
			{
				const string __id = "build.()Lcom/google/mlkit/vision/barcode/ZoomSuggestionOptions;";
				try {
					// Virtual dispatch, so an overriding Java implementation of build runs.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Xamarin.Google.MLKit.Vision.BarCode.ZoomSuggestionOptions> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			
			[global::Android.Runtime.RegisterAttribute ("setMaxSupportedZoomRatio", "(F)Lcom/google/mlkit/vision/barcode/ZoomSuggestionOptions$Builder;", "GetSetMaxSupportedZoomRatio_FHandler")]
			public virtual unsafe global::Xamarin.Google.MLKit.Vision.BarCode.ZoomSuggestionOptions.Builder SetMaxSupportedZoomRatio (float maxSupportedZoomRatio)
			{
				const string __id = "setMaxSupportedZoomRatio.(F)Lcom/google/mlkit/vision/barcode/ZoomSuggestionOptions$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The float is passed by value as the single JNI argument.
					__args [0] = new JniArgumentValue (maxSupportedZoomRatio);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Xamarin.Google.MLKit.Vision.BarCode.ZoomSuggestionOptions.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			
		}
		
		[global::Android.Runtime.RegisterAttribute ("com/google/mlkit/vision/barcode/ZoomSuggestionOptions$ZoomCallback", "", typeof (global::Xamarin.Google.MLKit.Vision.BarCode.ZoomSuggestionOptions.IZoomCallbackInvoker))]
		public interface IZoomCallback : IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {
			
			[global::Android.Runtime.RegisterAttribute ("setZoom", "(F)Z", "GetSetZoom_FHandler:Xamarin.Google.MLKit.Vision.BarCode.ZoomSuggestionOptions/IZoomCallbackInvoker, Xamarin.GooglePlayServices.MLKit.BarcodeScanning")]
			bool SetZoom (float p0);
			
		}
		
		/// <summary>
		/// Managed view of a Java object that implements ZoomCallback; the interface's Register
		/// attribute names this type as its invoker.
		/// </summary>
		[global::Android.Runtime.Register ("com/google/mlkit/vision/barcode/ZoomSuggestionOptions$ZoomCallback", DoNotGenerateAcw=true)]
		internal class IZoomCallbackInvoker : global::Java.Lang.Object, IZoomCallback {
			
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/mlkit/vision/barcode/ZoomSuggestionOptions$ZoomCallback", typeof (IZoomCallbackInvoker));
			
			/// <summary>
			/// Class of the interface itself, used only by Validate; ThresholdClass and method
			/// lookups use the instance field class_ref instead.
			/// </summary>
			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}
			
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
			
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}
			
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}
			
			/// <summary>
			/// Global reference to the wrapped object's runtime class; set in the constructor and
			/// released in Dispose.
			/// </summary>
			IntPtr class_ref;
			
			public static global::Xamarin.Google.MLKit.Vision.BarCode.ZoomSuggestionOptions.IZoomCallback GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<global::Xamarin.Google.MLKit.Vision.BarCode.ZoomSuggestionOptions.IZoomCallback> (handle, transfer);
			}
			
			/// <summary>
			/// Runs before the base constructor, so a handle of the wrong Java type throws
			/// InvalidCastException before any wrapper exists.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.google.mlkit.vision.barcode.ZoomSuggestionOptions.ZoomCallback"));
				return handle;
			}
			
			protected override void Dispose (bool disposing)
			{
				// Deletes the global class reference at most once; zeroing it makes a repeated
				// Dispose skip the delete.
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IZoomCallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// The local class reference is promoted to a global one so it stays valid after
				// the current JNI call, and then the local reference is freed.
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static Delegate cb_setZoom_F;
#pragma warning disable 0169
			static Delegate GetSetZoom_FHandler ()
			{
				if (cb_setZoom_F == null)
					cb_setZoom_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_Z) n_SetZoom_F);
				return cb_setZoom_F;
			}
			
			/// <summary>
			/// Handles a call from Java: looks up the managed implementation of native__this
			/// without taking over the reference and returns its SetZoom result.
			/// </summary>
			static bool n_SetZoom_F (IntPtr jnienv, IntPtr native__this, float p0)
			{
				global::Xamarin.Google.MLKit.Vision.BarCode.ZoomSuggestionOptions.IZoomCallback __this = global::Java.Lang.Object.GetObject<global::Xamarin.Google.MLKit.Vision.BarCode.ZoomSuggestionOptions.IZoomCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.SetZoom (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// Method id cached per instance; it is looked up on first use against this object's
			/// runtime class.
			/// </summary>
			IntPtr id_setZoom_F;
			public unsafe bool SetZoom (float p0)
			{
				if (id_setZoom_F == IntPtr.Zero)
					id_setZoom_F = JNIEnv.GetMethodID (class_ref, "setZoom", "(F)Z");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// A virtual JNI call on the wrapped object, so the Java implementation's setZoom
				// runs with the float argument.
				bool __rm = JNIEnv.CallBooleanMethod (Handle, id_setZoom_F, __args);
				return __rm;
			}
			
		}
		
	}
}
