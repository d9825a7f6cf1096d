/*
 * Bridges the Java SessionProcessor interface and .NET in both directions. When managed code holds
 * a Java object that implements it, ISessionProcessorInvoker forwards each call through JNIEnv,
 * using the object's runtime class and per-method JNI IDs that it caches. When a managed class
 * implements ISessionProcessor and is passed to Java, each Java method is bound to the delegate
 * returned by the handler getter named in its Register attribute. That getter builds the delegate
 * once and caches it; the delegate's n_ method turns raw JNI handles back into managed objects and
 * calls the managed member. The two properties and StartTrigger have bodies in the interface
 * itself, which call the Java method virtually through the interface's peer members.
 */
namespace AndroidX.Camera.Core.Impl {
	using System;
	using System.Collections.Generic;
	using Android.Runtime;
	using Java.Interop;
	using Android.OS;
	using Android.Content;
	using AndroidX.Camera.Core;


	/// <summary>
	/// The third Register argument names the type used to wrap Java objects that implement this
	/// interface but have no managed peer.
	/// </summary>
	[Register("androidx/camera/core/impl/SessionProcessor", "", "AndroidX.Camera.Core.Impl.ISessionProcessorInvoker")]
	public interface ISessionProcessor : IJavaObject, IJavaPeerable {

		/// <summary>
		/// Peer members for the Java interface type. The members with a body use its
		/// InstanceMethods to reach Java. It is private, so the invoker declares its own _members
		/// at its end.
		/// </summary>
		private static readonly JniPeerMembers _members = new XAPeerMembers ("androidx/camera/core/impl/SessionProcessor", typeof (ISessionProcessor), true);

		/// <summary>
		/// Delegate caches for the members that have a body. Each stays null until its handler
		/// getter first runs, and is then returned on every later request.
		/// </summary>
		private static Delegate? cb_getRealtimeCaptureLatency;
		private static Delegate? cb_getSupportedCameraOperations;
		private static Delegate? cb_startTrigger_Landroidx_camera_core_impl_Config_Landroidx_camera_core_impl_SessionProcessor_CaptureCallback_;

		/// <summary>
		/// Members without a body must be supplied by an implementing type. Their handler getters
		/// live in ISessionProcessorInvoker, so a Java call on a managed implementation goes
		/// through the invoker's static n_ methods.
		/// </summary>
		[Register ("abortCapture", "(I)V", "GetAbortCapture_IHandler:AndroidX.Camera.Core.Impl.ISessionProcessorInvoker, Xamarin.AndroidX.Camera.Core")]
		void AbortCapture (int p0);

		[Register ("deInitSession", "()V", "GetDeInitSessionHandler:AndroidX.Camera.Core.Impl.ISessionProcessorInvoker, Xamarin.AndroidX.Camera.Core")]
		void DeInitSession ();

		/// <summary>
		/// Any of the four arguments may be null; the invoker sends a null one to Java as a zero
		/// handle.
		/// </summary>
		[Register ("initSession", "(Landroidx/camera/core/CameraInfo;Landroidx/camera/core/impl/OutputSurface;Landroidx/camera/core/impl/OutputSurface;Landroidx/camera/core/impl/OutputSurface;)Landroidx/camera/core/impl/SessionConfig;", "GetInitSession_Landroidx_camera_core_CameraInfo_Landroidx_camera_core_impl_OutputSurface_Landroidx_camera_core_impl_OutputSurface_Landroidx_camera_core_impl_OutputSurface_Handler:AndroidX.Camera.Core.Impl.ISessionProcessorInvoker, Xamarin.AndroidX.Camera.Core")]
		SessionConfig? InitSession (ICameraInfo? p0, OutputSurface? p1, OutputSurface? p2, OutputSurface? p3);

		[Register ("onCaptureSessionEnd", "()V", "GetOnCaptureSessionEndHandler:AndroidX.Camera.Core.Impl.ISessionProcessorInvoker, Xamarin.AndroidX.Camera.Core")]
		void OnCaptureSessionEnd ();

		[Register ("onCaptureSessionStart", "(Landroidx/camera/core/impl/RequestProcessor;)V", "GetOnCaptureSessionStart_Landroidx_camera_core_impl_RequestProcessor_Handler:AndroidX.Camera.Core.Impl.ISessionProcessorInvoker, Xamarin.AndroidX.Camera.Core")]
		void OnCaptureSessionStart (IRequestProcessor? p0);

		[Register ("setParameters", "(Landroidx/camera/core/impl/Config;)V", "GetSetParameters_Landroidx_camera_core_impl_Config_Handler:AndroidX.Camera.Core.Impl.ISessionProcessorInvoker, Xamarin.AndroidX.Camera.Core")]
		void SetParameters (IConfig? p0);

		/// <summary>
		/// StartCapture and StartRepeating pass the Java int result through unchanged in both
		/// directions of the bridge.
		/// </summary>
		[Register ("startCapture", "(Landroidx/camera/core/impl/SessionProcessor$CaptureCallback;)I", "GetStartCapture_Landroidx_camera_core_impl_SessionProcessor_CaptureCallback_Handler:AndroidX.Camera.Core.Impl.ISessionProcessorInvoker, Xamarin.AndroidX.Camera.Core")]
		int StartCapture (ISessionProcessorCaptureCallback? p0);

		[Register ("startRepeating", "(Landroidx/camera/core/impl/SessionProcessor$CaptureCallback;)I", "GetStartRepeating_Landroidx_camera_core_impl_SessionProcessor_CaptureCallback_Handler:AndroidX.Camera.Core.Impl.ISessionProcessorInvoker, Xamarin.AndroidX.Camera.Core")]
		int StartRepeating (ISessionProcessorCaptureCallback? p0);

		[Register ("stopRepeating", "()V", "GetStopRepeatingHandler:AndroidX.Camera.Core.Impl.ISessionProcessorInvoker, Xamarin.AndroidX.Camera.Core")]
		void StopRepeating ();

		/// <summary>
		/// The null check means the delegate is built only the first time this getter runs and then
		/// shared. JNINativeWrapper.CreateDelegate wraps n_GetRealtimeCaptureLatency so that it can
		/// be invoked from Java.
		/// </summary>
		private static Delegate GetGetRealtimeCaptureLatencyHandler ()
		{
			if (cb_getRealtimeCaptureLatency == null)
				cb_getRealtimeCaptureLatency = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetRealtimeCaptureLatency));
			return cb_getRealtimeCaptureLatency;
		}

		/// <summary>
		/// Java calls this on a managed implementation. DoNotTransfer leaves the incoming this
		/// reference owned by the JNI caller, and the null-forgiving operator assumes a managed
		/// peer is found. The Pair result goes back to Java as a new local reference.
		/// </summary>
		private static IntPtr n_GetRealtimeCaptureLatency (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<ISessionProcessor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.RealtimeCaptureLatency);
		}

		/// <summary>
		/// The default body invokes getRealtimeCaptureLatency virtually on this object's Java peer.
		/// TransferLocalRef lets the returned Pair wrapper take over the local reference that the
		/// call produced.
		/// </summary>
		public unsafe Android.Util.Pair? RealtimeCaptureLatency {
			[Register ("getRealtimeCaptureLatency", "()Landroid/util/Pair;", "GetGetRealtimeCaptureLatencyHandler:AndroidX.Camera.Core.Impl.ISessionProcessor, Xamarin.AndroidX.Camera.Core")]
			get {
				const string __id = "getRealtimeCaptureLatency.()Landroid/util/Pair;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<Android.Util.Pair> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		private static Delegate GetGetSupportedCameraOperationsHandler ()
		{
			if (cb_getSupportedCameraOperations == null)
				cb_getSupportedCameraOperations = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetSupportedCameraOperations));
			return cb_getSupportedCameraOperations;
		}

		/// <summary>
		/// JavaSet&lt;Integer&gt; converts whatever ICollection the managed implementation returns
		/// into a Java Set handle for the caller.
		/// </summary>
		private static IntPtr n_GetSupportedCameraOperations (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<ISessionProcessor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JavaSet<Java.Lang.Integer>.ToLocalJniHandle (__this.SupportedCameraOperations);
		}

		/// <summary>
		/// The getter returns the java.util.Set from the call wrapped as a JavaSet&lt;Integer&gt;,
		/// which takes over the local reference.
		/// </summary>
		public unsafe ICollection<Java.Lang.Integer>? SupportedCameraOperations {
			[Register ("getSupportedCameraOperations", "()Ljava/util/Set;", "GetGetSupportedCameraOperationsHandler:AndroidX.Camera.Core.Impl.ISessionProcessor, Xamarin.AndroidX.Camera.Core")]
			get {
				const string __id = "getSupportedCameraOperations.()Ljava/util/Set;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return JavaSet<Java.Lang.Integer>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// The delegate type spells out the native signature: two pointers for the JNI environment
		/// and this, two object handles, and an int result. This matches n_StartTrigger below.
		/// </summary>
		private static Delegate GetStartTrigger_Landroidx_camera_core_impl_Config_Landroidx_camera_core_impl_SessionProcessor_CaptureCallback_Handler ()
		{
			if (cb_startTrigger_Landroidx_camera_core_impl_Config_Landroidx_camera_core_impl_SessionProcessor_CaptureCallback_ == null)
				cb_startTrigger_Landroidx_camera_core_impl_Config_Landroidx_camera_core_impl_SessionProcessor_CaptureCallback_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLL_I (n_StartTrigger_Landroidx_camera_core_impl_Config_Landroidx_camera_core_impl_SessionProcessor_CaptureCallback_));
			return cb_startTrigger_Landroidx_camera_core_impl_Config_Landroidx_camera_core_impl_SessionProcessor_CaptureCallback_;
		}

		/// <summary>
		/// Both arguments are wrapped without taking ownership of the caller's references before
		/// the managed StartTrigger runs. Its int result is returned to Java as it is.
		/// </summary>
		private static int n_StartTrigger_Landroidx_camera_core_impl_Config_Landroidx_camera_core_impl_SessionProcessor_CaptureCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_config, IntPtr native__callback)
		{
			var __this = global::Java.Lang.Object.GetObject<ISessionProcessor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var config = global::Java.Lang.Object.GetObject<IConfig> (native_config, JniHandleOwnership.DoNotTransfer);
			var callback = global::Java.Lang.Object.GetObject<ISessionProcessorCaptureCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
			return __this.StartTrigger (config, callback);
		}

		/// <summary>
		/// Unlike the members that have no body, this handler is looked up on ISessionProcessor
		/// itself, next to the delegate cache above.
		/// </summary>
		[Register ("startTrigger", "(Landroidx/camera/core/impl/Config;Landroidx/camera/core/impl/SessionProcessor$CaptureCallback;)I", "GetStartTrigger_Landroidx_camera_core_impl_Config_Landroidx_camera_core_impl_SessionProcessor_CaptureCallback_Handler:AndroidX.Camera.Core.Impl.ISessionProcessor, Xamarin.AndroidX.Camera.Core")]
		public unsafe int StartTrigger (IConfig? config, ISessionProcessorCaptureCallback? callback)
		{
		    const string __id = "startTrigger.(Landroidx/camera/core/impl/Config;Landroidx/camera/core/impl/SessionProcessor$CaptureCallback;)I";
		    try {
			    // Two JNI argument slots are allocated on the stack in the order of the Java
			    // signature. A null argument is sent as a zero handle, which Java sees as null.
			    JniArgumentValue* __a = stackalloc JniArgumentValue [2];
			    // The handle is read through a cast to Java.Lang.Object. An IConfig or callback
			    // implementation that does not derive from that class therefore throws
			    // InvalidCastException here.
			    __a [0] = new JniArgumentValue ((config == null) ? IntPtr.Zero : ((global::Java.Lang.Object) config).Handle);
			    __a [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
			    var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __a);
			    return __rm;
		    } finally {
			    // KeepAlive keeps both arguments reachable until the JNI call has returned.
			    // Without it, they could be collected and their handles released while Java is
			    // still using them.
			    global::System.GC.KeepAlive (config);
			    global::System.GC.KeepAlive (callback);
		    }
		}
	}

	/// <summary>
	/// DoNotGenerateAcw means no Java callable wrapper is produced for this class; it only wraps
	/// Java objects that already exist.
	/// </summary>
	[Register("androidx/camera/core/impl/SessionProcessor", DoNotGenerateAcw = true)]
	internal class ISessionProcessorInvoker : global::Java.Lang.Object, ISessionProcessor {

		/// <summary>
		/// Global reference to the wrapped object's runtime class. It is used for every method ID
		/// lookup and as ThresholdClass, and this instance owns it until Dispose.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Each static cb_ field caches a handler delegate shared by all instances. Each instance
		/// id_ field caches one JNI method ID, looked up on first use against class_ref, the
		/// object's actual class.
		/// </summary>
		static Delegate? cb_abortCapture_I;
		IntPtr id_abortCapture_I;
		static Delegate? cb_deInitSession;
		IntPtr id_deInitSession;
		static Delegate? cb_initSession_Landroidx_camera_core_CameraInfo_Landroidx_camera_core_impl_OutputSurface_Landroidx_camera_core_impl_OutputSurface_Landroidx_camera_core_impl_OutputSurface_;
		IntPtr id_initSession_Landroidx_camera_core_CameraInfo_Landroidx_camera_core_impl_OutputSurface_Landroidx_camera_core_impl_OutputSurface_Landroidx_camera_core_impl_OutputSurface_;
		static Delegate? cb_onCaptureSessionEnd;
		IntPtr id_onCaptureSessionEnd;
		static Delegate? cb_onCaptureSessionStart_Landroidx_camera_core_impl_RequestProcessor_;
		IntPtr id_onCaptureSessionStart_Landroidx_camera_core_impl_RequestProcessor_;
		static Delegate? cb_setParameters_Landroidx_camera_core_impl_Config_;
		IntPtr id_setParameters_Landroidx_camera_core_impl_Config_;
		static Delegate? cb_startCapture_Landroidx_camera_core_impl_SessionProcessor_CaptureCallback_;
		IntPtr id_startCapture_Landroidx_camera_core_impl_SessionProcessor_CaptureCallback_;
		static Delegate? cb_startRepeating_Landroidx_camera_core_impl_SessionProcessor_CaptureCallback_;
		IntPtr id_startRepeating_Landroidx_camera_core_impl_SessionProcessor_CaptureCallback_;
		static Delegate? cb_stopRepeating;
		IntPtr id_stopRepeating;

		/// <summary>
		/// Handle of the SessionProcessor interface class itself. Validate checks incoming objects
		/// against it.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Turns a raw handle into an ISessionProcessor, reusing an existing managed peer or
		/// creating a wrapper. The transfer argument says whether ownership of the handle passes
		/// in.
		/// </summary>
		public static ISessionProcessor? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<ISessionProcessor> (handle, transfer);
		}

		/// <summary>
		/// This runs inside the base constructor's argument list, so an object of the wrong Java
		/// type is rejected before the base class takes the handle. The error message names the
		/// object's actual Java class.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException ("Unable to convert instance of type '" + JNIEnv.GetClassNameFromInstance (handle) + "' to type 'androidx.camera.core.impl.SessionProcessor'.");
			return handle;
		}

		/// <summary>
		/// Frees the class global reference before the base class disposes. Zeroing it means a
		/// second Dispose skips the delete instead of freeing the same reference twice.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (class_ref);
			class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public ISessionProcessorInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference that is valid only in the current JNI
			// frame. It is promoted to a global reference so that later calls from any frame can
			// use it, and the local reference is then deleted to free its slot.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Bound by the runtime to Java's abortCapture when a managed class implements the
		/// interface. The delegate is built on first request and reused afterwards.
		/// </summary>
		static Delegate GetAbortCapture_IHandler ()
		{
			if (cb_abortCapture_I == null)
				cb_abortCapture_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_V (n_AbortCapture_I));
			return cb_abortCapture_I;
		}

		/// <summary>
		/// Finds the managed peer for Java's this handle without taking ownership, then forwards
		/// the int unchanged to the managed AbortCapture.
		/// </summary>
		static void n_AbortCapture_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<ISessionProcessor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.AbortCapture (p0);
		}

		/// <summary>
		/// Calls abortCapture on the wrapped Java object. The method ID is looked up and cached on
		/// first use, and the int is passed as the single JValue.
		/// </summary>
		public unsafe void AbortCapture (int p0)
		{
			if (id_abortCapture_I == IntPtr.Zero)
				id_abortCapture_I = JNIEnv.GetMethodID (class_ref, "abortCapture", "(I)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_abortCapture_I, __args);
		}

		static Delegate GetDeInitSessionHandler ()
		{
			if (cb_deInitSession == null)
				cb_deInitSession = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_DeInitSession));
			return cb_deInitSession;
		}

		/// <summary>
		/// Same path as the other n_ methods: find the managed peer without taking ownership, then
		/// call the managed member.
		/// </summary>
		static void n_DeInitSession (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<ISessionProcessor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.DeInitSession ();
		}

		/// <summary>
		/// No arguments, so the cached method ID is enough for CallVoidMethod.
		/// </summary>
		public void DeInitSession ()
		{
			if (id_deInitSession == IntPtr.Zero)
				id_deInitSession = JNIEnv.GetMethodID (class_ref, "deInitSession", "()V");
			JNIEnv.CallVoidMethod (Handle, id_deInitSession);
		}

		static Delegate GetInitSession_Landroidx_camera_core_CameraInfo_Landroidx_camera_core_impl_OutputSurface_Landroidx_camera_core_impl_OutputSurface_Landroidx_camera_core_impl_OutputSurface_Handler ()
		{
			if (cb_initSession_Landroidx_camera_core_CameraInfo_Landroidx_camera_core_impl_OutputSurface_Landroidx_camera_core_impl_OutputSurface_Landroidx_camera_core_impl_OutputSurface_ == null)
				cb_initSession_Landroidx_camera_core_CameraInfo_Landroidx_camera_core_impl_OutputSurface_Landroidx_camera_core_impl_OutputSurface_Landroidx_camera_core_impl_OutputSurface_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLLLL_L (n_InitSession_Landroidx_camera_core_CameraInfo_Landroidx_camera_core_impl_OutputSurface_Landroidx_camera_core_impl_OutputSurface_Landroidx_camera_core_impl_OutputSurface_));
			return cb_initSession_Landroidx_camera_core_CameraInfo_Landroidx_camera_core_impl_OutputSurface_Landroidx_camera_core_impl_OutputSurface_Landroidx_camera_core_impl_OutputSurface_;
		}

		/// <summary>
		/// Wraps the four incoming handles without taking ownership. The resulting SessionConfig is
		/// returned to Java as a fresh local reference that the caller then owns.
		/// </summary>
		static IntPtr n_InitSession_Landroidx_camera_core_CameraInfo_Landroidx_camera_core_impl_OutputSurface_Landroidx_camera_core_impl_OutputSurface_Landroidx_camera_core_impl_OutputSurface_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3)
		{
			var __this = global::Java.Lang.Object.GetObject<ISessionProcessor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<ICameraInfo> (native_p0, JniHandleOwnership.DoNotTransfer);
			var p1 = global::Java.Lang.Object.GetObject<OutputSurface> (native_p1, JniHandleOwnership.DoNotTransfer);
			var p2 = global::Java.Lang.Object.GetObject<OutputSurface> (native_p2, JniHandleOwnership.DoNotTransfer);
			var p3 = global::Java.Lang.Object.GetObject<OutputSurface> (native_p3, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.InitSession (p0, p1, p2, p3));
		}

		public unsafe SessionConfig? InitSession (ICameraInfo? p0, OutputSurface? p1, OutputSurface? p2, OutputSurface? p3)
		{
			if (id_initSession_Landroidx_camera_core_CameraInfo_Landroidx_camera_core_impl_OutputSurface_Landroidx_camera_core_impl_OutputSurface_Landroidx_camera_core_impl_OutputSurface_ == IntPtr.Zero)
				id_initSession_Landroidx_camera_core_CameraInfo_Landroidx_camera_core_impl_OutputSurface_Landroidx_camera_core_impl_OutputSurface_Landroidx_camera_core_impl_OutputSurface_ = JNIEnv.GetMethodID (class_ref, "initSession", "(Landroidx/camera/core/CameraInfo;Landroidx/camera/core/impl/OutputSurface;Landroidx/camera/core/impl/OutputSurface;Landroidx/camera/core/impl/OutputSurface;)Landroidx/camera/core/impl/SessionConfig;");
			JValue* __args = stackalloc JValue [4];
			// Only p0 is an interface, so it needs the cast to Java.Lang.Object to read Handle; p1
			// to p3 are OutputSurface objects that expose Handle directly.
			__args [0] = new JValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JValue ((p1 == null) ? IntPtr.Zero : p1.Handle);
			__args [2] = new JValue ((p2 == null) ? IntPtr.Zero : p2.Handle);
			__args [3] = new JValue ((p3 == null) ? IntPtr.Zero : p3.Handle);
			// TransferLocalRef lets the SessionConfig wrapper take over the local reference
			// returned by CallObjectMethod, so no separate delete is needed.
			return global::Java.Lang.Object.GetObject<SessionConfig> (JNIEnv.CallObjectMethod (Handle, id_initSession_Landroidx_camera_core_CameraInfo_Landroidx_camera_core_impl_OutputSurface_Landroidx_camera_core_impl_OutputSurface_Landroidx_camera_core_impl_OutputSurface_, __args), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate GetOnCaptureSessionEndHandler ()
		{
			if (cb_onCaptureSessionEnd == null)
				cb_onCaptureSessionEnd = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_OnCaptureSessionEnd));
			return cb_onCaptureSessionEnd;
		}

		/// <summary>
		/// Forwards Java's onCaptureSessionEnd to the managed peer, which is found without taking
		/// ownership of the this reference.
		/// </summary>
		static void n_OnCaptureSessionEnd (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<ISessionProcessor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnCaptureSessionEnd ();
		}

		public void OnCaptureSessionEnd ()
		{
			if (id_onCaptureSessionEnd == IntPtr.Zero)
				id_onCaptureSessionEnd = JNIEnv.GetMethodID (class_ref, "onCaptureSessionEnd", "()V");
			JNIEnv.CallVoidMethod (Handle, id_onCaptureSessionEnd);
		}

		static Delegate GetOnCaptureSessionStart_Landroidx_camera_core_impl_RequestProcessor_Handler ()
		{
			if (cb_onCaptureSessionStart_Landroidx_camera_core_impl_RequestProcessor_ == null)
				cb_onCaptureSessionStart_Landroidx_camera_core_impl_RequestProcessor_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_OnCaptureSessionStart_Landroidx_camera_core_impl_RequestProcessor_));
			return cb_onCaptureSessionStart_Landroidx_camera_core_impl_RequestProcessor_;
		}

		static void n_OnCaptureSessionStart_Landroidx_camera_core_impl_RequestProcessor_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<ISessionProcessor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The request processor handle is wrapped without taking ownership; the Java caller
			// keeps its reference.
			var p0 = global::Java.Lang.Object.GetObject<IRequestProcessor> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnCaptureSessionStart (p0);
		}

		public unsafe void OnCaptureSessionStart (IRequestProcessor? p0)
		{
			if (id_onCaptureSessionStart_Landroidx_camera_core_impl_RequestProcessor_ == IntPtr.Zero)
				id_onCaptureSessionStart_Landroidx_camera_core_impl_RequestProcessor_ = JNIEnv.GetMethodID (class_ref, "onCaptureSessionStart", "(Landroidx/camera/core/impl/RequestProcessor;)V");
			JValue* __args = stackalloc JValue [1];
			// The cast to Java.Lang.Object requires the request processor to derive from it; a
			// null value is sent to Java as a zero handle.
			__args [0] = new JValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (Handle, id_onCaptureSessionStart_Landroidx_camera_core_impl_RequestProcessor_, __args);
		}

		static Delegate GetSetParameters_Landroidx_camera_core_impl_Config_Handler ()
		{
			if (cb_setParameters_Landroidx_camera_core_impl_Config_ == null)
				cb_setParameters_Landroidx_camera_core_impl_Config_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetParameters_Landroidx_camera_core_impl_Config_));
			return cb_setParameters_Landroidx_camera_core_impl_Config_;
		}

		static void n_SetParameters_Landroidx_camera_core_impl_Config_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<ISessionProcessor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The Config handle is wrapped without taking ownership before the managed
			// SetParameters runs.
			var p0 = global::Java.Lang.Object.GetObject<IConfig> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetParameters (p0);
		}

		public unsafe void SetParameters (IConfig? p0)
		{
			if (id_setParameters_Landroidx_camera_core_impl_Config_ == IntPtr.Zero)
				id_setParameters_Landroidx_camera_core_impl_Config_ = JNIEnv.GetMethodID (class_ref, "setParameters", "(Landroidx/camera/core/impl/Config;)V");
			JValue* __args = stackalloc JValue [1];
			// A null config is sent as a zero handle. A non-null one must derive from
			// Java.Lang.Object for the cast to succeed.
			__args [0] = new JValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (Handle, id_setParameters_Landroidx_camera_core_impl_Config_, __args);
		}

		static Delegate GetStartCapture_Landroidx_camera_core_impl_SessionProcessor_CaptureCallback_Handler ()
		{
			if (cb_startCapture_Landroidx_camera_core_impl_SessionProcessor_CaptureCallback_ == null)
				cb_startCapture_Landroidx_camera_core_impl_SessionProcessor_CaptureCallback_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_I (n_StartCapture_Landroidx_camera_core_impl_SessionProcessor_CaptureCallback_));
			return cb_startCapture_Landroidx_camera_core_impl_SessionProcessor_CaptureCallback_;
		}

		static int n_StartCapture_Landroidx_camera_core_impl_SessionProcessor_CaptureCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<ISessionProcessor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The capture callback is wrapped without taking ownership. The managed StartCapture's
			// int result goes back to Java unchanged.
			var p0 = global::Java.Lang.Object.GetObject<ISessionProcessorCaptureCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.StartCapture (p0);
		}

		/// <summary>
		/// The int returned by Java's startCapture is passed straight back to the caller.
		/// </summary>
		public unsafe int StartCapture (ISessionProcessorCaptureCallback? p0)
		{
			if (id_startCapture_Landroidx_camera_core_impl_SessionProcessor_CaptureCallback_ == IntPtr.Zero)
				id_startCapture_Landroidx_camera_core_impl_SessionProcessor_CaptureCallback_ = JNIEnv.GetMethodID (class_ref, "startCapture", "(Landroidx/camera/core/impl/SessionProcessor$CaptureCallback;)I");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			return JNIEnv.CallIntMethod (Handle, id_startCapture_Landroidx_camera_core_impl_SessionProcessor_CaptureCallback_, __args);
		}

		static Delegate GetStartRepeating_Landroidx_camera_core_impl_SessionProcessor_CaptureCallback_Handler ()
		{
			if (cb_startRepeating_Landroidx_camera_core_impl_SessionProcessor_CaptureCallback_ == null)
				cb_startRepeating_Landroidx_camera_core_impl_SessionProcessor_CaptureCallback_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_I (n_StartRepeating_Landroidx_camera_core_impl_SessionProcessor_CaptureCallback_));
			return cb_startRepeating_Landroidx_camera_core_impl_SessionProcessor_CaptureCallback_;
		}

		static int n_StartRepeating_Landroidx_camera_core_impl_SessionProcessor_CaptureCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<ISessionProcessor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Same conversion as n_StartCapture, directed at the managed StartRepeating.
			var p0 = global::Java.Lang.Object.GetObject<ISessionProcessorCaptureCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.StartRepeating (p0);
		}

		/// <summary>
		/// Differs from StartCapture only in the Java method it resolves; the int result is passed
		/// back unchanged.
		/// </summary>
		public unsafe int StartRepeating (ISessionProcessorCaptureCallback? p0)
		{
			if (id_startRepeating_Landroidx_camera_core_impl_SessionProcessor_CaptureCallback_ == IntPtr.Zero)
				id_startRepeating_Landroidx_camera_core_impl_SessionProcessor_CaptureCallback_ = JNIEnv.GetMethodID (class_ref, "startRepeating", "(Landroidx/camera/core/impl/SessionProcessor$CaptureCallback;)I");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			return JNIEnv.CallIntMethod (Handle, id_startRepeating_Landroidx_camera_core_impl_SessionProcessor_CaptureCallback_, __args);
		}

		static Delegate GetStopRepeatingHandler ()
		{
			if (cb_stopRepeating == null)
				cb_stopRepeating = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_StopRepeating));
			return cb_stopRepeating;
		}

		/// <summary>
		/// Forwards Java's stopRepeating to the managed peer for the given this handle.
		/// </summary>
		static void n_StopRepeating (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<ISessionProcessor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.StopRepeating ();
		}

		/// <summary>
		/// Calls stopRepeating on the wrapped object, resolving the method ID on first use against
		/// this instance's class_ref.
		/// </summary>
		public void StopRepeating ()
		{
			if (id_stopRepeating == IntPtr.Zero)
				id_stopRepeating = JNIEnv.GetMethodID (class_ref, "stopRepeating", "()V");
			JNIEnv.CallVoidMethod (Handle, id_stopRepeating);
		}

		/// <summary>
		/// Peer members for the invoker type, read by the JniPeerMembers, java_class_ref and
		/// ThresholdType members above. Unlike the interface's _members, it is built without the
		/// third constructor argument.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("androidx/camera/core/impl/SessionProcessor", typeof (ISessionProcessorInvoker));
	}
}
