/*
 * Exposes the Java class androidx.camera.core.UseCase and its two nested callback interfaces to C#
 * over JNI, in both directions. C#-to-Java calls pack their arguments into a stack array. They
 * hand a "name.signature" key to the declaring type's static JniPeerMembers record, which resolves
 * and calls the Java method. Java-to-C# calls enter through static n_ methods, each wrapped once
 * into a delegate by a Get…Handler method that a Register attribute names, then cached in a static
 * field. The invoker classes wrap Java objects that implement a callback interface, holding a
 * class reference that their constructor creates and Dispose releases.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace AndroidX.Camera.Core {
	// Metadata.xml XPath class reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']"
	[global::Android.Runtime.Register ("androidx/camera/core/UseCase", DoNotGenerateAcw=true)]
	public abstract class UseCase : global::Java.Lang.Object {

		// Metadata.xml XPath interface reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']/interface[@name='StateChangeCallback']"
		[global::Android.Runtime.Register ("androidx/camera/core/UseCase$StateChangeCallback", "", "AndroidX.Camera.Core.UseCase/IStateChangeCallbackInvoker")]
		public interface IStateChangeCallback : global::Android.Runtime.IJavaObject, global::System.IDisposable, IJavaPeerable {

			/// <summary>
			/// Binds OnUseCaseActive to the Java method onUseCaseActive, which takes one UseCase
			/// argument and returns nothing. The third string names the handler getter and the
			/// assembly-qualified type that holds it. The runtime looks that getter up when a C#
			/// class implementing this interface is exposed to Java.
			/// </summary>
			[global::Android.Runtime.Register ("onUseCaseActive", "(Landroidx/camera/core/UseCase;)V", "GetOnUseCaseActive_Landroidx_camera_core_UseCase_Handler:AndroidX.Camera.Core.UseCase/IStateChangeCallbackInvoker, Xamarin.AndroidX.Camera.Core")]
			void OnUseCaseActive (global::AndroidX.Camera.Core.UseCase p0);

			/// <summary>
			/// Same wiring for onUseCaseInactive. The handler lives in the invoker class, so every
			/// C# implementation of this interface is reached from Java through that shared static
			/// entry point rather than through code in the implementing class.
			/// </summary>
			[global::Android.Runtime.Register ("onUseCaseInactive", "(Landroidx/camera/core/UseCase;)V", "GetOnUseCaseInactive_Landroidx_camera_core_UseCase_Handler:AndroidX.Camera.Core.UseCase/IStateChangeCallbackInvoker, Xamarin.AndroidX.Camera.Core")]
			void OnUseCaseInactive (global::AndroidX.Camera.Core.UseCase p0);

			/// <summary>
			/// The JNI signature string must match the Java declaration exactly, including the
			/// fully qualified argument class, or the method lookup made from it fails at run time.
			/// </summary>
			[global::Android.Runtime.Register ("onUseCaseReset", "(Landroidx/camera/core/UseCase;)V", "GetOnUseCaseReset_Landroidx_camera_core_UseCase_Handler:AndroidX.Camera.Core.UseCase/IStateChangeCallbackInvoker, Xamarin.AndroidX.Camera.Core")]
			void OnUseCaseReset (global::AndroidX.Camera.Core.UseCase p0);

			/// <summary>
			/// onUseCaseUpdated has the same shape as the three methods above: one UseCase
			/// argument, no result, and a handler getter named after the Java method and its
			/// argument type.
			/// </summary>
			[global::Android.Runtime.Register ("onUseCaseUpdated", "(Landroidx/camera/core/UseCase;)V", "GetOnUseCaseUpdated_Landroidx_camera_core_UseCase_Handler:AndroidX.Camera.Core.UseCase/IStateChangeCallbackInvoker, Xamarin.AndroidX.Camera.Core")]
			void OnUseCaseUpdated (global::AndroidX.Camera.Core.UseCase p0);

		}

		/// <summary>
		/// Wraps a Java object that implements StateChangeCallback but has no C# class of its own,
		/// so C# code can call it through the interface. DoNotGenerateAcw keeps a Java counterpart
		/// class from being produced for this wrapper.
		/// </summary>
		[global::Android.Runtime.Register ("androidx/camera/core/UseCase$StateChangeCallback", DoNotGenerateAcw=true)]
		internal class IStateChangeCallbackInvoker : global::Java.Lang.Object, IStateChangeCallback {

			/// <summary>
			/// Cached delegate for the Java-to-C# onUseCaseActive path. It is static, so one
			/// delegate serves every instance, and it stays null until the runtime first asks the
			/// handler getter for it.
			/// </summary>
			static Delegate? cb_onUseCaseActive_Landroidx_camera_core_UseCase_;
#pragma warning disable 0169
			/// <summary>
			/// Builds the delegate on the first request and returns the cached one afterwards. The
			/// cast to _JniMarshal_PPL_V fixes the native shape: env and this pointers, one object
			/// reference, and a void result; the letters follow JNI type codes.
			/// JNINativeWrapper.CreateDelegate wraps the method so that a managed exception is
			/// caught at the JNI boundary.
			/// </summary>
			static Delegate? GetOnUseCaseActive_Landroidx_camera_core_UseCase_Handler ()
			{
				if (cb_onUseCaseActive_Landroidx_camera_core_UseCase_ == null)
					cb_onUseCaseActive_Landroidx_camera_core_UseCase_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnUseCaseActive_Landroidx_camera_core_UseCase_);
				return cb_onUseCaseActive_Landroidx_camera_core_UseCase_;
			}

			/// <summary>
			/// Runs when Java calls onUseCaseActive on an object backed by a C# implementation.
			/// Both handles are borrowed from the JNI call, so GetObject uses DoNotTransfer and
			/// Java keeps ownership of the references. A zero native_p0 yields a null p0, which is
			/// passed on unchanged.
			/// </summary>
			static void n_OnUseCaseActive_Landroidx_camera_core_UseCase_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::AndroidX.Camera.Core.UseCase.IStateChangeCallback __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase.IStateChangeCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::AndroidX.Camera.Core.UseCase p0 = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase> (native_p0, JniHandleOwnership.DoNotTransfer)!;
				__this.OnUseCaseActive (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// Method ID for onUseCaseActive, resolved on the first call and reused by this
			/// instance. JNI method IDs stay valid while their class is loaded, which the global
			/// class_ref keeps true.
			/// </summary>
			IntPtr id_onUseCaseActive_Landroidx_camera_core_UseCase_;
			/// <summary>
			/// Calls the Java onUseCaseActive of the wrapped object. The method ID is looked up
			/// against class_ref, the concrete class of that object, so CallVoidMethod dispatches
			/// to that object's own implementation.
			/// </summary>
			public unsafe void OnUseCaseActive (global::AndroidX.Camera.Core.UseCase p0)
			{
				if (id_onUseCaseActive_Landroidx_camera_core_UseCase_ == IntPtr.Zero)
					id_onUseCaseActive_Landroidx_camera_core_UseCase_ = JNIEnv.GetMethodID (class_ref, "onUseCaseActive", "(Landroidx/camera/core/UseCase;)V");
				// One-slot argument array on the stack. It needs no heap allocation and is freed
				// when the method returns, after the JNI call has read it.
				JValue* __args = stackalloc JValue [1];
				// A null argument becomes a zero handle, which Java receives as null. Otherwise
				// the peer's current handle is passed, and no new reference is created.
				__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// The wrapper's handle is the receiver. A Java exception thrown inside the
				// callback surfaces from this call as a managed exception.
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onUseCaseActive_Landroidx_camera_core_UseCase_, __args);
			}

			/// <summary>
			/// Delegate cache for the onUseCaseInactive entry point, filled lazily in the same way
			/// as the onUseCaseActive one.
			/// </summary>
			static Delegate? cb_onUseCaseInactive_Landroidx_camera_core_UseCase_;
#pragma warning disable 0169
			/// <summary>
			/// The first call wraps n_OnUseCaseInactive_… into a delegate; every later call returns
			/// that same delegate.
			/// </summary>
			static Delegate? GetOnUseCaseInactive_Landroidx_camera_core_UseCase_Handler ()
			{
				if (cb_onUseCaseInactive_Landroidx_camera_core_UseCase_ == null)
					cb_onUseCaseInactive_Landroidx_camera_core_UseCase_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnUseCaseInactive_Landroidx_camera_core_UseCase_);
				return cb_onUseCaseInactive_Landroidx_camera_core_UseCase_;
			}

			/// <summary>
			/// Entry point for onUseCaseInactive. The marshaling matches the active case; only the
			/// interface method it forwards to differs.
			/// </summary>
			static void n_OnUseCaseInactive_Landroidx_camera_core_UseCase_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::AndroidX.Camera.Core.UseCase.IStateChangeCallback __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase.IStateChangeCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::AndroidX.Camera.Core.UseCase p0 = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase> (native_p0, JniHandleOwnership.DoNotTransfer)!;
				__this.OnUseCaseInactive (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// Lazily resolved ID for onUseCaseInactive. It is kept apart from the other IDs
			/// because each Java method has its own ID.
			/// </summary>
			IntPtr id_onUseCaseInactive_Landroidx_camera_core_UseCase_;
			/// <summary>
			/// Forwards to the Java onUseCaseInactive of the wrapped object, packing its one
			/// argument the same way OnUseCaseActive does.
			/// </summary>
			public unsafe void OnUseCaseInactive (global::AndroidX.Camera.Core.UseCase p0)
			{
				if (id_onUseCaseInactive_Landroidx_camera_core_UseCase_ == IntPtr.Zero)
					id_onUseCaseInactive_Landroidx_camera_core_UseCase_ = JNIEnv.GetMethodID (class_ref, "onUseCaseInactive", "(Landroidx/camera/core/UseCase;)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onUseCaseInactive_Landroidx_camera_core_UseCase_, __args);
			}

			/// <summary>
			/// Delegate cache for the onUseCaseReset entry point; it stays null until first
			/// requested.
			/// </summary>
			static Delegate? cb_onUseCaseReset_Landroidx_camera_core_UseCase_;
#pragma warning disable 0169
			static Delegate? GetOnUseCaseReset_Landroidx_camera_core_UseCase_Handler ()
			{
				if (cb_onUseCaseReset_Landroidx_camera_core_UseCase_ == null)
					cb_onUseCaseReset_Landroidx_camera_core_UseCase_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnUseCaseReset_Landroidx_camera_core_UseCase_);
				return cb_onUseCaseReset_Landroidx_camera_core_UseCase_;
			}

			/// <summary>
			/// Entry point for onUseCaseReset. It resolves both the receiver and the UseCase
			/// argument to managed peers before calling the implementation.
			/// </summary>
			static void n_OnUseCaseReset_Landroidx_camera_core_UseCase_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::AndroidX.Camera.Core.UseCase.IStateChangeCallback __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase.IStateChangeCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::AndroidX.Camera.Core.UseCase p0 = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase> (native_p0, JniHandleOwnership.DoNotTransfer)!;
				__this.OnUseCaseReset (p0);
			}
#pragma warning restore 0169

			IntPtr id_onUseCaseReset_Landroidx_camera_core_UseCase_;
			/// <summary>
			/// Calls the Java onUseCaseReset. Dispose sets class_ref to zero, so a first call made
			/// after disposal would have no class to search; calls belong before Dispose.
			/// </summary>
			public unsafe void OnUseCaseReset (global::AndroidX.Camera.Core.UseCase p0)
			{
				if (id_onUseCaseReset_Landroidx_camera_core_UseCase_ == IntPtr.Zero)
					id_onUseCaseReset_Landroidx_camera_core_UseCase_ = JNIEnv.GetMethodID (class_ref, "onUseCaseReset", "(Landroidx/camera/core/UseCase;)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onUseCaseReset_Landroidx_camera_core_UseCase_, __args);
			}

			/// <summary>
			/// Delegate cache for the onUseCaseUpdated entry point.
			/// </summary>
			static Delegate? cb_onUseCaseUpdated_Landroidx_camera_core_UseCase_;
#pragma warning disable 0169
			static Delegate? GetOnUseCaseUpdated_Landroidx_camera_core_UseCase_Handler ()
			{
				if (cb_onUseCaseUpdated_Landroidx_camera_core_UseCase_ == null)
					cb_onUseCaseUpdated_Landroidx_camera_core_UseCase_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnUseCaseUpdated_Landroidx_camera_core_UseCase_);
				return cb_onUseCaseUpdated_Landroidx_camera_core_UseCase_;
			}

			/// <summary>
			/// Entry point for onUseCaseUpdated. It borrows both handles from Java without taking
			/// ownership.
			/// </summary>
			static void n_OnUseCaseUpdated_Landroidx_camera_core_UseCase_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::AndroidX.Camera.Core.UseCase.IStateChangeCallback __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase.IStateChangeCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::AndroidX.Camera.Core.UseCase p0 = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase> (native_p0, JniHandleOwnership.DoNotTransfer)!;
				__this.OnUseCaseUpdated (p0);
			}
#pragma warning restore 0169

			IntPtr id_onUseCaseUpdated_Landroidx_camera_core_UseCase_;
			/// <summary>
			/// Calls Java onUseCaseUpdated. The ID check uses IntPtr.Zero as the "not yet resolved"
			/// marker, since a successfully resolved JNI method ID is never zero.
			/// </summary>
			public unsafe void OnUseCaseUpdated (global::AndroidX.Camera.Core.UseCase p0)
			{
				if (id_onUseCaseUpdated_Landroidx_camera_core_UseCase_ == IntPtr.Zero)
					id_onUseCaseUpdated_Landroidx_camera_core_UseCase_ = JNIEnv.GetMethodID (class_ref, "onUseCaseUpdated", "(Landroidx/camera/core/UseCase;)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onUseCaseUpdated_Landroidx_camera_core_UseCase_, __args);
			}

			/// <summary>
			/// Peer-members record keyed to the Java interface name and this invoker type. It is
			/// static, so all StateChangeCallback invokers share it, and java_class_ref reads the
			/// interface class from it.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("androidx/camera/core/UseCase$StateChangeCallback", typeof (IStateChangeCallbackInvoker));

			/// <summary>
			/// Handle of the interface class itself, read only by Validate. It differs from
			/// class_ref, which holds the concrete class of one wrapped object.
			/// </summary>
			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Global reference owned by this instance. The constructor creates it and Dispose
			/// deletes it. It serves both method-ID lookups and the threshold class.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// Hides Java.Lang.Object.GetObject with a version typed as the interface. transfer
			/// tells whether the returned wrapper takes over the caller's reference to handle.
			/// </summary>
			public static new global::AndroidX.Camera.Core.UseCase.IStateChangeCallback? GetObject (global::System.IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase.IStateChangeCallback> (handle, transfer);
			}

			/// <summary>
			/// Runs as the argument to the base constructor. A handle whose Java class does not
			/// implement StateChangeCallback therefore throws InvalidCastException before any peer
			/// is attached to it, with a message naming the object's actual Java class. On success
			/// the same handle is returned untouched.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
								JNIEnv.GetClassNameFromInstance (handle), "androidx.camera.core.UseCase.StateChangeCallback"));
				return handle;
			}

			/// <summary>
			/// Deletes the global class reference at most once: the zero check and the reset make a
			/// repeated Dispose skip the delete. The base Dispose runs last and releases the object
			/// handle itself.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// Validate has already run when the body starts. GetObjectClass returns a local
			/// reference that is valid only for the current JNI frame. It is promoted to a global
			/// reference for later calls, and the local one is deleted to free its slot in the
			/// local reference table.
			/// </summary>
			public IStateChangeCallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Member lookups through this wrapper use the interface record instead of the
			/// inherited Java.Lang.Object one.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get {return _members;}
			}

			/// <summary>
			/// Reports the concrete class of the wrapped object as the threshold class, the same
			/// class used for method IDs above.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			/// <summary>
			/// The threshold type is the managed type registered in _members, which is
			/// IStateChangeCallbackInvoker.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']/interface[@name='EventCallback']"
		[global::Android.Runtime.Register ("androidx/camera/core/UseCase$EventCallback", "", "AndroidX.Camera.Core.UseCase/IEventCallbackInvoker")]
		public interface IEventCallback : global::Android.Runtime.IJavaObject, global::System.IDisposable, IJavaPeerable {

			/// <summary>
			/// Binds OnBind to the Java onBind, which takes a CameraInfo and returns nothing. The
			/// argument arrives typed as the ICameraInfo interface, not as a concrete class.
			/// </summary>
			[global::Android.Runtime.Register ("onBind", "(Landroidx/camera/core/CameraInfo;)V", "GetOnBind_Landroidx_camera_core_CameraInfo_Handler:AndroidX.Camera.Core.UseCase/IEventCallbackInvoker, Xamarin.AndroidX.Camera.Core")]
			void OnBind (global::AndroidX.Camera.Core.ICameraInfo p0);

			/// <summary>
			/// A method with no parameters has the signature ()V, and its handler getter carries no
			/// argument-type suffix.
			/// </summary>
			[global::Android.Runtime.Register ("onUnbind", "()V", "GetOnUnbindHandler:AndroidX.Camera.Core.UseCase/IEventCallbackInvoker, Xamarin.AndroidX.Camera.Core")]
			void OnUnbind ();

		}

		/// <summary>
		/// Wraps a Java object that implements EventCallback. It has the same
		/// validate-then-cache-class lifecycle as IStateChangeCallbackInvoker.
		/// </summary>
		[global::Android.Runtime.Register ("androidx/camera/core/UseCase$EventCallback", DoNotGenerateAcw=true)]
		internal class IEventCallbackInvoker : global::Java.Lang.Object, IEventCallback {

			/// <summary>
			/// Delegate cache for the Java onBind entry point of this interface. It is separate
			/// from UseCase.cb_onBind, which serves a different onBind that has no arguments.
			/// </summary>
			static Delegate? cb_onBind_Landroidx_camera_core_CameraInfo_;
#pragma warning disable 0169
			/// <summary>
			/// The first call wraps n_OnBind_… in a delegate whose native shape is env, this, one
			/// reference and a void result. Later calls return the cached delegate.
			/// </summary>
			static Delegate? GetOnBind_Landroidx_camera_core_CameraInfo_Handler ()
			{
				if (cb_onBind_Landroidx_camera_core_CameraInfo_ == null)
					cb_onBind_Landroidx_camera_core_CameraInfo_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnBind_Landroidx_camera_core_CameraInfo_);
				return cb_onBind_Landroidx_camera_core_CameraInfo_;
			}

			/// <summary>
			/// Java-to-C# path for onBind. The CameraInfo handle is resolved to an ICameraInfo peer
			/// without taking ownership and then passed to the implementation.
			/// </summary>
			static void n_OnBind_Landroidx_camera_core_CameraInfo_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::AndroidX.Camera.Core.UseCase.IEventCallback __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase.IEventCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::AndroidX.Camera.Core.ICameraInfo p0 = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.ICameraInfo> (native_p0, JniHandleOwnership.DoNotTransfer)!;
				__this.OnBind (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// Per-instance ID for onBind, looked up on the wrapped object's class on first use.
			/// </summary>
			IntPtr id_onBind_Landroidx_camera_core_CameraInfo_;
			/// <summary>
			/// C#-to-Java onBind call. A null p0 is sent as a Java null.
			/// </summary>
			public unsafe void OnBind (global::AndroidX.Camera.Core.ICameraInfo p0)
			{
				if (id_onBind_Landroidx_camera_core_CameraInfo_ == IntPtr.Zero)
					id_onBind_Landroidx_camera_core_CameraInfo_ = JNIEnv.GetMethodID (class_ref, "onBind", "(Landroidx/camera/core/CameraInfo;)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onBind_Landroidx_camera_core_CameraInfo_, __args);
			}

			/// <summary>
			/// Delegate cache for this interface's onUnbind. A nested class has its own static
			/// fields, so this does not share storage with UseCase.cb_onUnbind even though the
			/// names match.
			/// </summary>
			static Delegate? cb_onUnbind;
#pragma warning disable 0169
			/// <summary>
			/// The PP_V shape carries only the env and this pointers, since onUnbind takes nothing.
			/// </summary>
			static Delegate? GetOnUnbindHandler ()
			{
				if (cb_onUnbind == null)
					cb_onUnbind = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnUnbind);
				return cb_onUnbind;
			}

			/// <summary>
			/// Resolves only the receiver, because there is no argument, and forwards the call.
			/// </summary>
			static void n_OnUnbind (IntPtr jnienv, IntPtr native__this)
			{
				global::AndroidX.Camera.Core.UseCase.IEventCallback __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase.IEventCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				__this.OnUnbind ();
			}
#pragma warning restore 0169

			IntPtr id_onUnbind;
			/// <summary>
			/// With no arguments there is no stack array; the call passes only the receiver and the
			/// method ID.
			/// </summary>
			public unsafe void OnUnbind ()
			{
				if (id_onUnbind == IntPtr.Zero)
					id_onUnbind = JNIEnv.GetMethodID (class_ref, "onUnbind", "()V");
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onUnbind);
			}

			/// <summary>
			/// Peer-members record for the EventCallback interface, shared by all instances of this
			/// invoker.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("androidx/camera/core/UseCase$EventCallback", typeof (IEventCallbackInvoker));

			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Global reference to the wrapped object's concrete class, owned by this instance
			/// until Dispose.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// Returns an existing or new peer for a Java object handle, typed as IEventCallback.
			/// </summary>
			public static new global::AndroidX.Camera.Core.UseCase.IEventCallback? GetObject (global::System.IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase.IEventCallback> (handle, transfer);
			}

			/// <summary>
			/// Throws InvalidCastException before the base constructor runs if the Java object does
			/// not implement EventCallback. The message names the object's actual class.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
								JNIEnv.GetClassNameFromInstance (handle), "androidx.camera.core.UseCase.EventCallback"));
				return handle;
			}

			/// <summary>
			/// Releases the class reference once, then the object handle through the base class, in
			/// that order.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// Builds class_ref from the validated object: the local class reference is obtained, a
			/// global reference is kept, and the local one is deleted.
			/// </summary>
			public IEventCallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get {return _members;}
			}

			/// <summary>
			/// The threshold class is the concrete Java class held in class_ref.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

		}

		/// <summary>
		/// Peer-members record for the Java class UseCase and this C# type. Every "name.signature"
		/// key below is resolved through it, and it caches the resulting method IDs, so each Java
		/// method is looked up once rather than on every call.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("androidx/camera/core/UseCase", typeof (UseCase));

		/// <summary>
		/// Handle of the Java class UseCase, read from _members. It is internal and static, and
		/// hides the inherited member of the same name.
		/// </summary>
		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The threshold class is the Java UseCase class itself and the threshold type is UseCase,
		/// so a C# subclass differs from both.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when wrapping a Java object that already exists. transfer says whether this peer
		/// takes over the reference in javaReference.
		/// </summary>
		protected UseCase (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']/constructor[@name='UseCase' and count(parameter)=1 and parameter[1][@type='androidx.camera.core.impl.UseCaseConfig']]"
		[global::Android.Runtime.Register (".ctor", "(Landroidx/camera/core/impl/UseCaseConfig;)V", "")]
		protected unsafe UseCase (global::AndroidX.Camera.Core.Impl.IUseCaseConfig p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle means a Java object is already attached to this peer, as when the
			// Java side constructed it first. The body then returns without creating a second Java
			// object.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// One slot for the configuration argument. A null p0 reaches the Java constructor
				// as null.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Construction has two phases. StartCreateInstance allocates a Java object of the
				// class registered for the runtime type, so a C# subclass gets its own Java
				// counterpart. SetHandle then attaches it to this peer before FinishCreateInstance
				// runs the Java constructor, so a call back into managed code during that
				// constructor can already find the peer.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroidx/camera/core/impl/UseCaseConfig;)V", GetType (), __args);
				// TransferLocalRef hands the new local reference to this peer, which takes
				// ownership of it.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroidx/camera/core/impl/UseCaseConfig;)V", this, __args);
			} finally {
				// Keeps p0's managed peer reachable until the Java constructor has used its
				// handle, so the collector cannot finalize it during the call.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Delegate cache for the Java-to-C# getAppTargetRotation path, used when a C# subclass
		/// overrides AppTargetRotation.
		/// </summary>
		static Delegate? cb_getAppTargetRotation;
#pragma warning disable 0169
		/// <summary>
		/// PP_I means env and this in and an int out; a primitive result needs no handle
		/// conversion.
		/// </summary>
		static Delegate? GetGetAppTargetRotationHandler ()
		{
			if (cb_getAppTargetRotation == null)
				cb_getAppTargetRotation = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetAppTargetRotation);
			return cb_getAppTargetRotation;
		}

		/// <summary>
		/// Returns the override's int straight to Java. The receiver is resolved without taking
		/// ownership of its handle.
		/// </summary>
		static int n_GetAppTargetRotation (IntPtr jnienv, IntPtr native__this)
		{
			global::AndroidX.Camera.Core.UseCase __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.AppTargetRotation;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']/method[@name='getAppTargetRotation' and count(parameter)=0]"
		protected virtual unsafe int AppTargetRotation {
			// The third Register string names the handler getter above, which ties a C# override
			// of this getter to Java calls of getAppTargetRotation.
			[global::Android.Runtime.Register ("getAppTargetRotation", "()I", "GetGetAppTargetRotationHandler")]
			get {
				// The key joins the Java method name and its JNI signature with a dot; _members
				// resolves the method from it.
				const string __id = "getAppTargetRotation.()I";
				// With no arguments, null replaces the argument array. JniPeerMembers chooses
				// virtual or nonvirtual dispatch from the managed type of this, so a base call
				// from a C# override reaches the Java implementation instead of re-entering the
				// override.
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
		}

		/// <summary>
		/// Delegate cache for Java calls of getAttachedStreamSpec on C#-backed objects.
		/// </summary>
		static Delegate? cb_getAttachedStreamSpec;
#pragma warning disable 0169
		static Delegate? GetGetAttachedStreamSpecHandler ()
		{
			if (cb_getAttachedStreamSpec == null)
				cb_getAttachedStreamSpec = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAttachedStreamSpec);
			return cb_getAttachedStreamSpec;
		}

		/// <summary>
		/// ToLocalJniHandle turns the override's result into a new local reference, which Java
		/// receives as the return value. A null result becomes a zero handle, that is, Java null.
		/// </summary>
		static IntPtr n_GetAttachedStreamSpec (IntPtr jnienv, IntPtr native__this)
		{
			global::AndroidX.Camera.Core.UseCase __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.AttachedStreamSpec);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']/method[@name='getAttachedStreamSpec' and count(parameter)=0]"
		public virtual unsafe global::AndroidX.Camera.Core.Impl.StreamSpec? AttachedStreamSpec {
			// Ties this getter to getAttachedStreamSpec, which returns a StreamSpec.
			[global::Android.Runtime.Register ("getAttachedStreamSpec", "()Landroidx/camera/core/impl/StreamSpec;", "GetGetAttachedStreamSpecHandler")]
			get {
				const string __id = "getAttachedStreamSpec.()Landroidx/camera/core/impl/StreamSpec;";
				// Holds the JNI result, a local reference that may be zero.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// With TransferLocalRef, GetObject takes over the returned local reference: it
				// either adopts it for a new wrapper or releases it after finding an existing
				// peer. A zero result gives null.
				return global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.Impl.StreamSpec> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Delegate cache for getAttachedSurfaceResolution callbacks.
		/// </summary>
		static Delegate? cb_getAttachedSurfaceResolution;
#pragma warning disable 0169
		static Delegate? GetGetAttachedSurfaceResolutionHandler ()
		{
			if (cb_getAttachedSurfaceResolution == null)
				cb_getAttachedSurfaceResolution = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAttachedSurfaceResolution);
			return cb_getAttachedSurfaceResolution;
		}

		/// <summary>
		/// Converts the override's Size result into a local reference for Java.
		/// </summary>
		static IntPtr n_GetAttachedSurfaceResolution (IntPtr jnienv, IntPtr native__this)
		{
			global::AndroidX.Camera.Core.UseCase __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.AttachedSurfaceResolution);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']/method[@name='getAttachedSurfaceResolution' and count(parameter)=0]"
		public virtual unsafe global::Android.Util.Size? AttachedSurfaceResolution {
			[global::Android.Runtime.Register ("getAttachedSurfaceResolution", "()Landroid/util/Size;", "GetGetAttachedSurfaceResolutionHandler")]
			get {
				const string __id = "getAttachedSurfaceResolution.()Landroid/util/Size;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Wraps the returned android.util.Size and takes over the local reference; the
				// result is null when Java returns null.
				return global::Java.Lang.Object.GetObject<global::Android.Util.Size> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Delegate cache for getCamera callbacks.
		/// </summary>
		static Delegate? cb_getCamera;
#pragma warning disable 0169
		static Delegate? GetGetCameraHandler ()
		{
			if (cb_getCamera == null)
				cb_getCamera = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCamera);
			return cb_getCamera;
		}

		static IntPtr n_GetCamera (IntPtr jnienv, IntPtr native__this)
		{
			global::AndroidX.Camera.Core.UseCase __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Passes the camera back to Java as a local reference to the object behind
			// ICameraInternal.
			return JNIEnv.ToLocalJniHandle (__this.Camera);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']/method[@name='getCamera' and count(parameter)=0]"
		public virtual unsafe global::AndroidX.Camera.Core.Impl.ICameraInternal? Camera {
			[global::Android.Runtime.Register ("getCamera", "()Landroidx/camera/core/impl/CameraInternal;", "GetGetCameraHandler")]
			get {
				const string __id = "getCamera.()Landroidx/camera/core/impl/CameraInternal;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The result is typed through the ICameraInternal interface and is null when Java
				// returns null.
				return global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.Impl.ICameraInternal> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Delegate cache for getCameraControl callbacks.
		/// </summary>
		static Delegate? cb_getCameraControl;
#pragma warning disable 0169
		static Delegate? GetGetCameraControlHandler ()
		{
			if (cb_getCameraControl == null)
				cb_getCameraControl = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCameraControl);
			return cb_getCameraControl;
		}

		static IntPtr n_GetCameraControl (IntPtr jnienv, IntPtr native__this)
		{
			global::AndroidX.Camera.Core.UseCase __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.CameraControl);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']/method[@name='getCameraControl' and count(parameter)=0]"
		protected virtual unsafe global::AndroidX.Camera.Core.Impl.ICameraControlInternal? CameraControl {
			// Protected in C#, so only subclasses read it; Java calls still reach a C# override
			// through the handler named here.
			[global::Android.Runtime.Register ("getCameraControl", "()Landroidx/camera/core/impl/CameraControlInternal;", "GetGetCameraControlHandler")]
			get {
				const string __id = "getCameraControl.()Landroidx/camera/core/impl/CameraControlInternal;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Wraps the result as ICameraControlInternal and takes ownership of the local
				// reference.
				return global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.Impl.ICameraControlInternal> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Delegate cache for getCameraId callbacks.
		/// </summary>
		static Delegate? cb_getCameraId;
#pragma warning disable 0169
		static Delegate? GetGetCameraIdHandler ()
		{
			if (cb_getCameraId == null)
				cb_getCameraId = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCameraId);
			return cb_getCameraId;
		}

		static IntPtr n_GetCameraId (IntPtr jnienv, IntPtr native__this)
		{
			global::AndroidX.Camera.Core.UseCase __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// NewString builds a Java string from the override's result and returns it as a local
			// reference. A null C# string becomes a zero handle, that is, Java null.
			return JNIEnv.NewString (__this.CameraId);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']/method[@name='getCameraId' and count(parameter)=0]"
		protected virtual unsafe string? CameraId {
			[global::Android.Runtime.Register ("getCameraId", "()Ljava/lang/String;", "GetGetCameraIdHandler")]
			get {
				const string __id = "getCameraId.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// GetString reads the Java string into a C# string and deletes the local
				// reference; a zero handle yields null.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Delegate cache for getCurrentConfig callbacks.
		/// </summary>
		static Delegate? cb_getCurrentConfig;
#pragma warning disable 0169
		static Delegate? GetGetCurrentConfigHandler ()
		{
			if (cb_getCurrentConfig == null)
				cb_getCurrentConfig = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCurrentConfig);
			return cb_getCurrentConfig;
		}

		static IntPtr n_GetCurrentConfig (IntPtr jnienv, IntPtr native__this)
		{
			global::AndroidX.Camera.Core.UseCase __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.CurrentConfig);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']/method[@name='getCurrentConfig' and count(parameter)=0]"
		public virtual unsafe global::AndroidX.Camera.Core.Impl.IUseCaseConfig? CurrentConfig {
			[global::Android.Runtime.Register ("getCurrentConfig", "()Landroidx/camera/core/impl/UseCaseConfig;", "GetGetCurrentConfigHandler")]
			get {
				const string __id = "getCurrentConfig.()Landroidx/camera/core/impl/UseCaseConfig;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The configuration comes back through the IUseCaseConfig interface, with the
				// local reference taken over.
				return global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.Impl.IUseCaseConfig> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Delegate cache for getDefaultConfig. Since the C# method is abstract, this path is the
		/// only way Java reaches a C# implementation of it.
		/// </summary>
		static Delegate? cb_getDefaultConfig_ZLandroidx_camera_core_impl_UseCaseConfigFactory_;
#pragma warning disable 0169
		/// <summary>
		/// PPZL_L means env and this, then a boolean and an object reference in, and an object
		/// reference out.
		/// </summary>
		static Delegate? GetGetDefaultConfig_ZLandroidx_camera_core_impl_UseCaseConfigFactory_Handler ()
		{
			if (cb_getDefaultConfig_ZLandroidx_camera_core_impl_UseCaseConfigFactory_ == null)
				cb_getDefaultConfig_ZLandroidx_camera_core_impl_UseCaseConfigFactory_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZL_L) n_GetDefaultConfig_ZLandroidx_camera_core_impl_UseCaseConfigFactory_);
			return cb_getDefaultConfig_ZLandroidx_camera_core_impl_UseCaseConfigFactory_;
		}

		/// <summary>
		/// The boolean arrives directly as a C# bool. The factory handle is resolved without
		/// ownership and may be null, which the ! operator lets through to the abstract method.
		/// </summary>
		static IntPtr n_GetDefaultConfig_ZLandroidx_camera_core_impl_UseCaseConfigFactory_ (IntPtr jnienv, IntPtr native__this, bool p0, IntPtr native_p1)
		{
			global::AndroidX.Camera.Core.UseCase __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::AndroidX.Camera.Core.Impl.IUseCaseConfigFactory? p1 = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.Impl.IUseCaseConfigFactory> (native_p1, JniHandleOwnership.DoNotTransfer);
			// The returned configuration becomes a new local reference for Java; a null return
			// becomes Java null.
			return JNIEnv.ToLocalJniHandle (__this.GetDefaultConfig (p0, p1!));
		}
#pragma warning restore 0169

		/// <summary>
		/// Abstract with no C# body, so every concrete C# subclass must implement it. Java calls of
		/// getDefaultConfig on such an object reach that implementation through the handler named
		/// here.
		/// </summary>
		[global::Android.Runtime.Register ("getDefaultConfig", "(ZLandroidx/camera/core/impl/UseCaseConfigFactory;)Landroidx/camera/core/impl/UseCaseConfig;", "GetGetDefaultConfig_ZLandroidx_camera_core_impl_UseCaseConfigFactory_Handler")]
		public abstract global::AndroidX.Camera.Core.Impl.IUseCaseConfig GetDefaultConfig (bool p0, global::AndroidX.Camera.Core.Impl.IUseCaseConfigFactory p1);

		/// <summary>
		/// Delegate cache for getEffect callbacks.
		/// </summary>
		static Delegate? cb_getEffect;
#pragma warning disable 0169
		static Delegate? GetGetEffectHandler ()
		{
			if (cb_getEffect == null)
				cb_getEffect = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetEffect);
			return cb_getEffect;
		}

		/// <summary>
		/// Returns the override's CameraEffect to Java as a local reference, or Java null.
		/// </summary>
		static IntPtr n_GetEffect (IntPtr jnienv, IntPtr native__this)
		{
			global::AndroidX.Camera.Core.UseCase __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.Effect);
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for setEffect callbacks.
		/// </summary>
		static Delegate? cb_setEffect_Landroidx_camera_core_CameraEffect_;
#pragma warning disable 0169
		static Delegate? GetSetEffect_Landroidx_camera_core_CameraEffect_Handler ()
		{
			if (cb_setEffect_Landroidx_camera_core_CameraEffect_ == null)
				cb_setEffect_Landroidx_camera_core_CameraEffect_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetEffect_Landroidx_camera_core_CameraEffect_);
			return cb_setEffect_Landroidx_camera_core_CameraEffect_;
		}

		/// <summary>
		/// Java-to-C# setter path. It resolves the effect without taking ownership and assigns it
		/// through the property, so a C# override of the setter runs; a zero handle assigns null.
		/// </summary>
		static void n_SetEffect_Landroidx_camera_core_CameraEffect_ (IntPtr jnienv, IntPtr native__this, IntPtr native_effect)
		{
			global::AndroidX.Camera.Core.UseCase __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::AndroidX.Camera.Core.CameraEffect? effect = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.CameraEffect> (native_effect, JniHandleOwnership.DoNotTransfer);
			__this.Effect = effect;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']/method[@name='getEffect' and count(parameter)=0]"
		public virtual unsafe global::AndroidX.Camera.Core.CameraEffect? Effect {
			// The getter and setter are registered to separate Java methods, each with its own
			// handler.
			[global::Android.Runtime.Register ("getEffect", "()Landroidx/camera/core/CameraEffect;", "GetGetEffectHandler")]
			get {
				const string __id = "getEffect.()Landroidx/camera/core/CameraEffect;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Wraps the returned CameraEffect, taking over its local reference; null when Java
				// returns null.
				return global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.CameraEffect> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			// Registers the setter against setEffect, which takes one CameraEffect argument and
			// returns nothing.
			[global::Android.Runtime.Register ("setEffect", "(Landroidx/camera/core/CameraEffect;)V", "GetSetEffect_Landroidx_camera_core_CameraEffect_Handler")]
			set {
				const string __id = "setEffect.(Landroidx/camera/core/CameraEffect;)V";
				// try/finally keeps value reachable even if the Java call throws.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null value is sent as Java null.
					__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					// Keeps the managed effect alive until Java has received its handle.
					GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Delegate cache for getImageFormat callbacks.
		/// </summary>
		static Delegate? cb_getImageFormat;
#pragma warning disable 0169
		static Delegate? GetGetImageFormatHandler ()
		{
			if (cb_getImageFormat == null)
				cb_getImageFormat = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetImageFormat);
			return cb_getImageFormat;
		}

		static int n_GetImageFormat (IntPtr jnienv, IntPtr native__this)
		{
			global::AndroidX.Camera.Core.UseCase __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Hands the int result to Java unchanged.
			return __this.ImageFormat;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']/method[@name='getImageFormat' and count(parameter)=0]"
		public virtual unsafe int ImageFormat {
			[global::Android.Runtime.Register ("getImageFormat", "()I", "GetGetImageFormatHandler")]
			get {
				const string __id = "getImageFormat.()I";
				// Returns a raw int from the Java method or the override, with no conversion.
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
		}

		/// <summary>
		/// Delegate cache for getMirrorModeInternal callbacks.
		/// </summary>
		static Delegate? cb_getMirrorModeInternal;
#pragma warning disable 0169
		static Delegate? GetGetMirrorModeInternalHandler ()
		{
			if (cb_getMirrorModeInternal == null)
				cb_getMirrorModeInternal = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetMirrorModeInternal);
			return cb_getMirrorModeInternal;
		}

		static int n_GetMirrorModeInternal (IntPtr jnienv, IntPtr native__this)
		{
			global::AndroidX.Camera.Core.UseCase __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.MirrorModeInternal;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']/method[@name='getMirrorModeInternal' and count(parameter)=0]"
		protected virtual unsafe int MirrorModeInternal {
			[global::Android.Runtime.Register ("getMirrorModeInternal", "()I", "GetGetMirrorModeInternalHandler")]
			get {
				const string __id = "getMirrorModeInternal.()I";
				// Returns a plain int, not an enum, exactly as Java produced it.
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
		}

		/// <summary>
		/// Delegate cache for getName callbacks.
		/// </summary>
		static Delegate? cb_getName;
#pragma warning disable 0169
		static Delegate? GetGetNameHandler ()
		{
			if (cb_getName == null)
				cb_getName = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetName);
			return cb_getName;
		}

		static IntPtr n_GetName (IntPtr jnienv, IntPtr native__this)
		{
			global::AndroidX.Camera.Core.UseCase __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Converts the C# name into a new Java string; null becomes Java null.
			return JNIEnv.NewString (__this.Name);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']/method[@name='getName' and count(parameter)=0]"
		public virtual unsafe string? Name {
			[global::Android.Runtime.Register ("getName", "()Ljava/lang/String;", "GetGetNameHandler")]
			get {
				const string __id = "getName.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Converts the returned Java string and releases it. The ! only suppresses the
				// nullable warning; it does not check the value.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <summary>
		/// Delegate cache for getResolutionInfoInternal callbacks.
		/// </summary>
		static Delegate? cb_getResolutionInfoInternal;
#pragma warning disable 0169
		static Delegate? GetGetResolutionInfoInternalHandler ()
		{
			if (cb_getResolutionInfoInternal == null)
				cb_getResolutionInfoInternal = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetResolutionInfoInternal);
			return cb_getResolutionInfoInternal;
		}

		static IntPtr n_GetResolutionInfoInternal (IntPtr jnienv, IntPtr native__this)
		{
			global::AndroidX.Camera.Core.UseCase __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.ResolutionInfoInternal);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']/method[@name='getResolutionInfoInternal' and count(parameter)=0]"
		protected virtual unsafe global::AndroidX.Camera.Core.ResolutionInfo? ResolutionInfoInternal {
			[global::Android.Runtime.Register ("getResolutionInfoInternal", "()Landroidx/camera/core/ResolutionInfo;", "GetGetResolutionInfoInternalHandler")]
			get {
				const string __id = "getResolutionInfoInternal.()Landroidx/camera/core/ResolutionInfo;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Wraps the ResolutionInfo, taking over the returned local reference.
				return global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.ResolutionInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Delegate cache for getSensorToBufferTransformMatrix callbacks.
		/// </summary>
		static Delegate? cb_getSensorToBufferTransformMatrix;
#pragma warning disable 0169
		static Delegate? GetGetSensorToBufferTransformMatrixHandler ()
		{
			if (cb_getSensorToBufferTransformMatrix == null)
				cb_getSensorToBufferTransformMatrix = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSensorToBufferTransformMatrix);
			return cb_getSensorToBufferTransformMatrix;
		}

		static IntPtr n_GetSensorToBufferTransformMatrix (IntPtr jnienv, IntPtr native__this)
		{
			global::AndroidX.Camera.Core.UseCase __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Hands the override's matrix to Java as a local reference.
			return JNIEnv.ToLocalJniHandle (__this.SensorToBufferTransformMatrix);
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for setSensorToBufferTransformMatrix callbacks.
		/// </summary>
		static Delegate? cb_setSensorToBufferTransformMatrix_Landroid_graphics_Matrix_;
#pragma warning disable 0169
		static Delegate? GetSetSensorToBufferTransformMatrix_Landroid_graphics_Matrix_Handler ()
		{
			if (cb_setSensorToBufferTransformMatrix_Landroid_graphics_Matrix_ == null)
				cb_setSensorToBufferTransformMatrix_Landroid_graphics_Matrix_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetSensorToBufferTransformMatrix_Landroid_graphics_Matrix_);
			return cb_setSensorToBufferTransformMatrix_Landroid_graphics_Matrix_;
		}

		static void n_SetSensorToBufferTransformMatrix_Landroid_graphics_Matrix_ (IntPtr jnienv, IntPtr native__this, IntPtr native_sensorToBufferTransformMatrix)
		{
			global::AndroidX.Camera.Core.UseCase __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Graphics.Matrix? sensorToBufferTransformMatrix = global::Java.Lang.Object.GetObject<global::Android.Graphics.Matrix> (native_sensorToBufferTransformMatrix, JniHandleOwnership.DoNotTransfer);
			// Assigns through the property so a C# override of the setter runs; a zero handle
			// assigns null.
			__this.SensorToBufferTransformMatrix = sensorToBufferTransformMatrix;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']/method[@name='getSensorToBufferTransformMatrix' and count(parameter)=0]"
		public virtual unsafe global::Android.Graphics.Matrix? SensorToBufferTransformMatrix {
			[global::Android.Runtime.Register ("getSensorToBufferTransformMatrix", "()Landroid/graphics/Matrix;", "GetGetSensorToBufferTransformMatrixHandler")]
			get {
				const string __id = "getSensorToBufferTransformMatrix.()Landroid/graphics/Matrix;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Wraps the returned android.graphics.Matrix, taking ownership of the local
				// reference.
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Matrix> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setSensorToBufferTransformMatrix", "(Landroid/graphics/Matrix;)V", "GetSetSensorToBufferTransformMatrix_Landroid_graphics_Matrix_Handler")]
			set {
				const string __id = "setSensorToBufferTransformMatrix.(Landroid/graphics/Matrix;)V";
				// try/finally keeps the matrix reachable through the call, even on exception.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					// Keeps the matrix alive until the JNI call has used its handle.
					GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Delegate cache for getSessionConfig callbacks.
		/// </summary>
		static Delegate? cb_getSessionConfig;
#pragma warning disable 0169
		static Delegate? GetGetSessionConfigHandler ()
		{
			if (cb_getSessionConfig == null)
				cb_getSessionConfig = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSessionConfig);
			return cb_getSessionConfig;
		}

		static IntPtr n_GetSessionConfig (IntPtr jnienv, IntPtr native__this)
		{
			global::AndroidX.Camera.Core.UseCase __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.SessionConfig);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']/method[@name='getSessionConfig' and count(parameter)=0]"
		public virtual unsafe global::AndroidX.Camera.Core.Impl.SessionConfig? SessionConfig {
			[global::Android.Runtime.Register ("getSessionConfig", "()Landroidx/camera/core/impl/SessionConfig;", "GetGetSessionConfigHandler")]
			get {
				const string __id = "getSessionConfig.()Landroidx/camera/core/impl/SessionConfig;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Wraps the SessionConfig; null when Java returns null.
				return global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.Impl.SessionConfig> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Delegate cache for getSupportedEffectTargets callbacks.
		/// </summary>
		static Delegate? cb_getSupportedEffectTargets;
#pragma warning disable 0169
		static Delegate? GetGetSupportedEffectTargetsHandler ()
		{
			if (cb_getSupportedEffectTargets == null)
				cb_getSupportedEffectTargets = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSupportedEffectTargets);
			return cb_getSupportedEffectTargets;
		}

		static IntPtr n_GetSupportedEffectTargets (IntPtr jnienv, IntPtr native__this)
		{
			global::AndroidX.Camera.Core.UseCase __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// JavaSet<Integer>.ToLocalJniHandle turns the override's collection into a Java Set
			// handle for the return value.
			return global::Android.Runtime.JavaSet<Java.Lang.Integer>.ToLocalJniHandle (__this.SupportedEffectTargets);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']/method[@name='getSupportedEffectTargets' and count(parameter)=0]"
		protected virtual unsafe global::System.Collections.Generic.ICollection<global::Java.Lang.Integer> SupportedEffectTargets {
			// Java returns a java.util.Set, exposed in C# as a collection of Java Integer objects
			// rather than C# ints.
			[global::Android.Runtime.Register ("getSupportedEffectTargets", "()Ljava/util/Set;", "GetGetSupportedEffectTargetsHandler")]
			get {
				const string __id = "getSupportedEffectTargets.()Ljava/util/Set;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// FromJniHandle wraps the returned Set as a JavaSet<Integer> and takes over the
				// local reference. The ! marks the result non-null for the compiler without
				// checking it.
				return global::Android.Runtime.JavaSet<Java.Lang.Integer>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <summary>
		/// Delegate cache for getTargetFrameRateInternal callbacks.
		/// </summary>
		static Delegate? cb_getTargetFrameRateInternal;
#pragma warning disable 0169
		static Delegate? GetGetTargetFrameRateInternalHandler ()
		{
			if (cb_getTargetFrameRateInternal == null)
				cb_getTargetFrameRateInternal = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetTargetFrameRateInternal);
			return cb_getTargetFrameRateInternal;
		}

		static IntPtr n_GetTargetFrameRateInternal (IntPtr jnienv, IntPtr native__this)
		{
			global::AndroidX.Camera.Core.UseCase __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.TargetFrameRateInternal);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']/method[@name='getTargetFrameRateInternal' and count(parameter)=0]"
		protected virtual unsafe global::Android.Util.Range? TargetFrameRateInternal {
			[global::Android.Runtime.Register ("getTargetFrameRateInternal", "()Landroid/util/Range;", "GetGetTargetFrameRateInternalHandler")]
			get {
				const string __id = "getTargetFrameRateInternal.()Landroid/util/Range;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The result is exposed as the non-generic Android.Util.Range type, taking over
				// the local reference.
				return global::Java.Lang.Object.GetObject<global::Android.Util.Range> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Delegate cache for getTargetRotationInternal callbacks.
		/// </summary>
		static Delegate? cb_getTargetRotationInternal;
#pragma warning disable 0169
		static Delegate? GetGetTargetRotationInternalHandler ()
		{
			if (cb_getTargetRotationInternal == null)
				cb_getTargetRotationInternal = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetTargetRotationInternal);
			return cb_getTargetRotationInternal;
		}

		static int n_GetTargetRotationInternal (IntPtr jnienv, IntPtr native__this)
		{
			global::AndroidX.Camera.Core.UseCase __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.TargetRotationInternal;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']/method[@name='getTargetRotationInternal' and count(parameter)=0]"
		protected virtual unsafe int TargetRotationInternal {
			[global::Android.Runtime.Register ("getTargetRotationInternal", "()I", "GetGetTargetRotationInternalHandler")]
			get {
				const string __id = "getTargetRotationInternal.()I";
				// Returns the int from Java with no conversion.
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
		}

		/// <summary>
		/// Delegate cache for getViewPortCropRect callbacks.
		/// </summary>
		static Delegate? cb_getViewPortCropRect;
#pragma warning disable 0169
		static Delegate? GetGetViewPortCropRectHandler ()
		{
			if (cb_getViewPortCropRect == null)
				cb_getViewPortCropRect = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetViewPortCropRect);
			return cb_getViewPortCropRect;
		}

		static IntPtr n_GetViewPortCropRect (IntPtr jnienv, IntPtr native__this)
		{
			global::AndroidX.Camera.Core.UseCase __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.ViewPortCropRect);
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for setViewPortCropRect callbacks.
		/// </summary>
		static Delegate? cb_setViewPortCropRect_Landroid_graphics_Rect_;
#pragma warning disable 0169
		static Delegate? GetSetViewPortCropRect_Landroid_graphics_Rect_Handler ()
		{
			if (cb_setViewPortCropRect_Landroid_graphics_Rect_ == null)
				cb_setViewPortCropRect_Landroid_graphics_Rect_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetViewPortCropRect_Landroid_graphics_Rect_);
			return cb_setViewPortCropRect_Landroid_graphics_Rect_;
		}

		static void n_SetViewPortCropRect_Landroid_graphics_Rect_ (IntPtr jnienv, IntPtr native__this, IntPtr native_viewPortCropRect)
		{
			global::AndroidX.Camera.Core.UseCase __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Graphics.Rect? viewPortCropRect = global::Java.Lang.Object.GetObject<global::Android.Graphics.Rect> (native_viewPortCropRect, JniHandleOwnership.DoNotTransfer);
			// Assigns through the property so an overridden setter runs; a zero handle sets null.
			__this.ViewPortCropRect = viewPortCropRect;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']/method[@name='getViewPortCropRect' and count(parameter)=0]"
		public virtual unsafe global::Android.Graphics.Rect? ViewPortCropRect {
			[global::Android.Runtime.Register ("getViewPortCropRect", "()Landroid/graphics/Rect;", "GetGetViewPortCropRectHandler")]
			get {
				const string __id = "getViewPortCropRect.()Landroid/graphics/Rect;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Wraps the Rect; null when Java returns null.
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Rect> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setViewPortCropRect", "(Landroid/graphics/Rect;)V", "GetSetViewPortCropRect_Landroid_graphics_Rect_Handler")]
			set {
				const string __id = "setViewPortCropRect.(Landroid/graphics/Rect;)V";
				// try/finally guarantees the KeepAlive below runs even if Java throws.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					// Keeps the Rect alive until Java has its handle.
					GC.KeepAlive (value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']/method[@name='bindToCamera' and count(parameter)=3 and parameter[1][@type='androidx.camera.core.impl.CameraInternal'] and parameter[2][@type='androidx.camera.core.impl.UseCaseConfig'] and parameter[3][@type='androidx.camera.core.impl.UseCaseConfig']]"
		[global::Android.Runtime.Register ("bindToCamera", "(Landroidx/camera/core/impl/CameraInternal;Landroidx/camera/core/impl/UseCaseConfig;Landroidx/camera/core/impl/UseCaseConfig;)V", "")]
		public unsafe void BindToCamera (global::AndroidX.Camera.Core.Impl.ICameraInternal p0, global::AndroidX.Camera.Core.Impl.IUseCaseConfig p1, global::AndroidX.Camera.Core.Impl.IUseCaseConfig? p2)
		{
			// bindToCamera has an empty connector in its Register attribute. It therefore has no
			// handler, and a C# class cannot override it for Java callers.
			const string __id = "bindToCamera.(Landroidx/camera/core/impl/CameraInternal;Landroidx/camera/core/impl/UseCaseConfig;Landroidx/camera/core/impl/UseCaseConfig;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue (p2 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				// Nonvirtual call: it runs the Java UseCase implementation whatever the runtime
				// type. p0 and p1 are declared non-nullable and p2 nullable, but a null in any
				// slot reaches Java as null.
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps all three peers alive until Java has used their handles.
				GC.KeepAlive (p0);
				GC.KeepAlive (p1);
				GC.KeepAlive (p2);
			}
		}

		/// <summary>
		/// Delegate cache for the one-argument getRelativeRotation. The two-argument overload keeps
		/// a separate cache, distinguished by its extra boolean.
		/// </summary>
		static Delegate? cb_getRelativeRotation_Landroidx_camera_core_impl_CameraInternal_;
#pragma warning disable 0169
		static Delegate? GetGetRelativeRotation_Landroidx_camera_core_impl_CameraInternal_Handler ()
		{
			if (cb_getRelativeRotation_Landroidx_camera_core_impl_CameraInternal_ == null)
				cb_getRelativeRotation_Landroidx_camera_core_impl_CameraInternal_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_GetRelativeRotation_Landroidx_camera_core_impl_CameraInternal_);
			return cb_getRelativeRotation_Landroidx_camera_core_impl_CameraInternal_;
		}

		/// <summary>
		/// Java-to-C# path for the one-argument overload. The camera handle is resolved without
		/// ownership and passed on even if null.
		/// </summary>
		static int n_GetRelativeRotation_Landroidx_camera_core_impl_CameraInternal_ (IntPtr jnienv, IntPtr native__this, IntPtr native_cameraInternal)
		{
			global::AndroidX.Camera.Core.UseCase __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::AndroidX.Camera.Core.Impl.ICameraInternal? cameraInternal = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.Impl.ICameraInternal> (native_cameraInternal, JniHandleOwnership.DoNotTransfer);
			return __this.GetRelativeRotation (cameraInternal!);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']/method[@name='getRelativeRotation' and count(parameter)=1 and parameter[1][@type='androidx.camera.core.impl.CameraInternal']]"
		[global::Android.Runtime.Register ("getRelativeRotation", "(Landroidx/camera/core/impl/CameraInternal;)I", "GetGetRelativeRotation_Landroidx_camera_core_impl_CameraInternal_Handler")]
		protected virtual unsafe int GetRelativeRotation (global::AndroidX.Camera.Core.Impl.ICameraInternal cameraInternal)
		{
			// The signature in the key is what tells the two overloads apart.
			const string __id = "getRelativeRotation.(Landroidx/camera/core/impl/CameraInternal;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (cameraInternal == null ? IntPtr.Zero : ((global::Java.Lang.Object) cameraInternal).Handle);
				// Returns the Java int result; the single slot holds the camera handle or zero.
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
			} finally {
				GC.KeepAlive (cameraInternal);
			}
		}

		/// <summary>
		/// Delegate cache for the two-argument getRelativeRotation(CameraInternal, boolean).
		/// </summary>
		static Delegate? cb_getRelativeRotation_Landroidx_camera_core_impl_CameraInternal_Z;
#pragma warning disable 0169
		/// <summary>
		/// PPLZ_I means a reference and a boolean in, and an int out.
		/// </summary>
		static Delegate? GetGetRelativeRotation_Landroidx_camera_core_impl_CameraInternal_ZHandler ()
		{
			if (cb_getRelativeRotation_Landroidx_camera_core_impl_CameraInternal_Z == null)
				cb_getRelativeRotation_Landroidx_camera_core_impl_CameraInternal_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLZ_I) n_GetRelativeRotation_Landroidx_camera_core_impl_CameraInternal_Z);
			return cb_getRelativeRotation_Landroidx_camera_core_impl_CameraInternal_Z;
		}

		/// <summary>
		/// requireMirroring arrives as a C# bool and is forwarded as it is.
		/// </summary>
		static int n_GetRelativeRotation_Landroidx_camera_core_impl_CameraInternal_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_cameraInternal, bool requireMirroring)
		{
			global::AndroidX.Camera.Core.UseCase __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::AndroidX.Camera.Core.Impl.ICameraInternal? cameraInternal = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.Impl.ICameraInternal> (native_cameraInternal, JniHandleOwnership.DoNotTransfer);
			return __this.GetRelativeRotation (cameraInternal!, requireMirroring);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']/method[@name='getRelativeRotation' and count(parameter)=2 and parameter[1][@type='androidx.camera.core.impl.CameraInternal'] and parameter[2][@type='boolean']]"
		[global::Android.Runtime.Register ("getRelativeRotation", "(Landroidx/camera/core/impl/CameraInternal;Z)I", "GetGetRelativeRotation_Landroidx_camera_core_impl_CameraInternal_ZHandler")]
		protected virtual unsafe int GetRelativeRotation (global::AndroidX.Camera.Core.Impl.ICameraInternal cameraInternal, bool requireMirroring)
		{
			const string __id = "getRelativeRotation.(Landroidx/camera/core/impl/CameraInternal;Z)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (cameraInternal == null ? IntPtr.Zero : ((global::Java.Lang.Object) cameraInternal).Handle);
				// JniArgumentValue has a bool overload, so the flag is passed as a JNI boolean.
				__args [1] = new JniArgumentValue (requireMirroring);
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
			} finally {
				GC.KeepAlive (cameraInternal);
			}
		}

		/// <summary>
		/// Delegate cache for getUseCaseConfigBuilder. Since the C# method is abstract, this is the
		/// only way Java reaches a C# implementation of it.
		/// </summary>
		static Delegate? cb_getUseCaseConfigBuilder_Landroidx_camera_core_impl_Config_;
#pragma warning disable 0169
		static Delegate? GetGetUseCaseConfigBuilder_Landroidx_camera_core_impl_Config_Handler ()
		{
			if (cb_getUseCaseConfigBuilder_Landroidx_camera_core_impl_Config_ == null)
				cb_getUseCaseConfigBuilder_Landroidx_camera_core_impl_Config_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetUseCaseConfigBuilder_Landroidx_camera_core_impl_Config_);
			return cb_getUseCaseConfigBuilder_Landroidx_camera_core_impl_Config_;
		}

		/// <summary>
		/// Resolves the Config argument and returns the subclass's builder to Java as a local
		/// reference.
		/// </summary>
		static IntPtr n_GetUseCaseConfigBuilder_Landroidx_camera_core_impl_Config_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::AndroidX.Camera.Core.UseCase __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::AndroidX.Camera.Core.Impl.IConfig p0 = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.Impl.IConfig> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.GetUseCaseConfigBuilder (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Abstract: each concrete C# subclass supplies the builder for a given Config. Java calls
		/// of getUseCaseConfigBuilder reach that implementation through the handler named here.
		/// </summary>
		[global::Android.Runtime.Register ("getUseCaseConfigBuilder", "(Landroidx/camera/core/impl/Config;)Landroidx/camera/core/impl/UseCaseConfig$Builder;", "GetGetUseCaseConfigBuilder_Landroidx_camera_core_impl_Config_Handler")]
		public abstract global::AndroidX.Camera.Core.Impl.IUseCaseConfigBuilder GetUseCaseConfigBuilder (global::AndroidX.Camera.Core.Impl.IConfig p0);

		/// <summary>
		/// Delegate cache for isCurrentCamera callbacks.
		/// </summary>
		static Delegate? cb_isCurrentCamera_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate? GetIsCurrentCamera_Ljava_lang_String_Handler ()
		{
			if (cb_isCurrentCamera_Ljava_lang_String_ == null)
				cb_isCurrentCamera_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_IsCurrentCamera_Ljava_lang_String_);
			return cb_isCurrentCamera_Ljava_lang_String_;
		}

		/// <summary>
		/// Reads the Java string argument with DoNotTransfer, because the reference belongs to the
		/// JNI call. A zero handle gives null, which the ! passes through.
		/// </summary>
		static bool n_IsCurrentCamera_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_cameraId)
		{
			global::AndroidX.Camera.Core.UseCase __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? cameraId = JNIEnv.GetString (native_cameraId, JniHandleOwnership.DoNotTransfer);
			return __this.IsCurrentCamera (cameraId!);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']/method[@name='isCurrentCamera' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("isCurrentCamera", "(Ljava/lang/String;)Z", "GetIsCurrentCamera_Ljava_lang_String_Handler")]
		protected virtual unsafe bool IsCurrentCamera (string cameraId)
		{
			const string __id = "isCurrentCamera.(Ljava/lang/String;)Z";
			// Unlike object arguments, a C# string must first be copied into a new Java string.
			// This method owns that local reference.
			var native_cameraId = JNIEnv.NewString (cameraId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_cameraId);
				// Virtual dispatch through _members with the single string slot.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			} finally {
				// Deletes the local string reference whether the call returned or threw, so
				// repeated calls do not fill the local reference table.
				JNIEnv.DeleteLocalRef (native_cameraId);
			}
		}

		/// <summary>
		/// Delegate cache for isEffectTargetsSupported callbacks.
		/// </summary>
		static Delegate? cb_isEffectTargetsSupported_I;
#pragma warning disable 0169
		/// <summary>
		/// PPI_Z means one int in and a boolean out.
		/// </summary>
		static Delegate? GetIsEffectTargetsSupported_IHandler ()
		{
			if (cb_isEffectTargetsSupported_I == null)
				cb_isEffectTargetsSupported_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_Z) n_IsEffectTargetsSupported_I);
			return cb_isEffectTargetsSupported_I;
		}

		static bool n_IsEffectTargetsSupported_I (IntPtr jnienv, IntPtr native__this, int effectTargets)
		{
			global::AndroidX.Camera.Core.UseCase __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Forwards the int and returns the bool result to Java unchanged.
			return __this.IsEffectTargetsSupported (effectTargets);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']/method[@name='isEffectTargetsSupported' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("isEffectTargetsSupported", "(I)Z", "GetIsEffectTargetsSupported_IHandler")]
		public virtual unsafe bool IsEffectTargetsSupported (int effectTargets)
		{
			// An int argument needs no reference handling, so there is no try/finally and no
			// KeepAlive.
			const string __id = "isEffectTargetsSupported.(I)Z";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (effectTargets);
			return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
		}

		/// <summary>
		/// Delegate cache for isMirroringRequired callbacks.
		/// </summary>
		static Delegate? cb_isMirroringRequired_Landroidx_camera_core_impl_CameraInternal_;
#pragma warning disable 0169
		static Delegate? GetIsMirroringRequired_Landroidx_camera_core_impl_CameraInternal_Handler ()
		{
			if (cb_isMirroringRequired_Landroidx_camera_core_impl_CameraInternal_ == null)
				cb_isMirroringRequired_Landroidx_camera_core_impl_CameraInternal_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_IsMirroringRequired_Landroidx_camera_core_impl_CameraInternal_);
			return cb_isMirroringRequired_Landroidx_camera_core_impl_CameraInternal_;
		}

		static bool n_IsMirroringRequired_Landroidx_camera_core_impl_CameraInternal_ (IntPtr jnienv, IntPtr native__this, IntPtr native_camera)
		{
			global::AndroidX.Camera.Core.UseCase __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::AndroidX.Camera.Core.Impl.ICameraInternal? camera = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.Impl.ICameraInternal> (native_camera, JniHandleOwnership.DoNotTransfer);
			// camera is null if Java passed null; the ! only silences the compiler.
			return __this.IsMirroringRequired (camera!);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']/method[@name='isMirroringRequired' and count(parameter)=1 and parameter[1][@type='androidx.camera.core.impl.CameraInternal']]"
		[global::Android.Runtime.Register ("isMirroringRequired", "(Landroidx/camera/core/impl/CameraInternal;)Z", "GetIsMirroringRequired_Landroidx_camera_core_impl_CameraInternal_Handler")]
		public virtual unsafe bool IsMirroringRequired (global::AndroidX.Camera.Core.Impl.ICameraInternal camera)
		{
			const string __id = "isMirroringRequired.(Landroidx/camera/core/impl/CameraInternal;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (camera == null ? IntPtr.Zero : ((global::Java.Lang.Object) camera).Handle);
				// Returns the boolean result from Java, with the camera handle or zero in the
				// slot.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (camera);
			}
		}

		/// <summary>
		/// Delegate cache for mergeConfigs callbacks.
		/// </summary>
		static Delegate? cb_mergeConfigs_Landroidx_camera_core_impl_CameraInfoInternal_Landroidx_camera_core_impl_UseCaseConfig_Landroidx_camera_core_impl_UseCaseConfig_;
#pragma warning disable 0169
		/// <summary>
		/// PPLLL_L means three object references in and one out.
		/// </summary>
		static Delegate? GetMergeConfigs_Landroidx_camera_core_impl_CameraInfoInternal_Landroidx_camera_core_impl_UseCaseConfig_Landroidx_camera_core_impl_UseCaseConfig_Handler ()
		{
			if (cb_mergeConfigs_Landroidx_camera_core_impl_CameraInfoInternal_Landroidx_camera_core_impl_UseCaseConfig_Landroidx_camera_core_impl_UseCaseConfig_ == null)
				cb_mergeConfigs_Landroidx_camera_core_impl_CameraInfoInternal_Landroidx_camera_core_impl_UseCaseConfig_Landroidx_camera_core_impl_UseCaseConfig_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_L) n_MergeConfigs_Landroidx_camera_core_impl_CameraInfoInternal_Landroidx_camera_core_impl_UseCaseConfig_Landroidx_camera_core_impl_UseCaseConfig_);
			return cb_mergeConfigs_Landroidx_camera_core_impl_CameraInfoInternal_Landroidx_camera_core_impl_UseCaseConfig_Landroidx_camera_core_impl_UseCaseConfig_;
		}

		/// <summary>
		/// Each of the three arguments is resolved to a peer without taking ownership. The merged
		/// result goes back to Java as a local reference, or as Java null.
		/// </summary>
		static IntPtr n_MergeConfigs_Landroidx_camera_core_impl_CameraInfoInternal_Landroidx_camera_core_impl_UseCaseConfig_Landroidx_camera_core_impl_UseCaseConfig_ (IntPtr jnienv, IntPtr native__this, IntPtr native_cameraInfo, IntPtr native_extendedConfig, IntPtr native_cameraDefaultConfig)
		{
			global::AndroidX.Camera.Core.UseCase __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::AndroidX.Camera.Core.Impl.ICameraInfoInternal? cameraInfo = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.Impl.ICameraInfoInternal> (native_cameraInfo, JniHandleOwnership.DoNotTransfer);
			global::AndroidX.Camera.Core.Impl.IUseCaseConfig? extendedConfig = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.Impl.IUseCaseConfig> (native_extendedConfig, JniHandleOwnership.DoNotTransfer);
			global::AndroidX.Camera.Core.Impl.IUseCaseConfig? cameraDefaultConfig = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.Impl.IUseCaseConfig> (native_cameraDefaultConfig, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.MergeConfigs (cameraInfo!, extendedConfig!, cameraDefaultConfig!));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']/method[@name='mergeConfigs' and count(parameter)=3 and parameter[1][@type='androidx.camera.core.impl.CameraInfoInternal'] and parameter[2][@type='androidx.camera.core.impl.UseCaseConfig'] and parameter[3][@type='androidx.camera.core.impl.UseCaseConfig']]"
		[global::Android.Runtime.Register ("mergeConfigs", "(Landroidx/camera/core/impl/CameraInfoInternal;Landroidx/camera/core/impl/UseCaseConfig;Landroidx/camera/core/impl/UseCaseConfig;)Landroidx/camera/core/impl/UseCaseConfig;", "GetMergeConfigs_Landroidx_camera_core_impl_CameraInfoInternal_Landroidx_camera_core_impl_UseCaseConfig_Landroidx_camera_core_impl_UseCaseConfig_Handler")]
		public virtual unsafe global::AndroidX.Camera.Core.Impl.IUseCaseConfig? MergeConfigs (global::AndroidX.Camera.Core.Impl.ICameraInfoInternal cameraInfo, global::AndroidX.Camera.Core.Impl.IUseCaseConfig? extendedConfig, global::AndroidX.Camera.Core.Impl.IUseCaseConfig? cameraDefaultConfig)
		{
			// The key spells out all three parameter types and the return type, which is how this
			// method is found.
			const string __id = "mergeConfigs.(Landroidx/camera/core/impl/CameraInfoInternal;Landroidx/camera/core/impl/UseCaseConfig;Landroidx/camera/core/impl/UseCaseConfig;)Landroidx/camera/core/impl/UseCaseConfig;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (cameraInfo == null ? IntPtr.Zero : ((global::Java.Lang.Object) cameraInfo).Handle);
				__args [1] = new JniArgumentValue (extendedConfig == null ? IntPtr.Zero : ((global::Java.Lang.Object) extendedConfig).Handle);
				__args [2] = new JniArgumentValue (cameraDefaultConfig == null ? IntPtr.Zero : ((global::Java.Lang.Object) cameraDefaultConfig).Handle);
				// Virtual call; a null result from Java becomes a null wrapper below.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.Impl.IUseCaseConfig> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps all three arguments alive until the call completes.
				GC.KeepAlive (cameraInfo);
				GC.KeepAlive (extendedConfig);
				GC.KeepAlive (cameraDefaultConfig);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']/method[@name='notifyActive' and count(parameter)=0]"
		[global::Android.Runtime.Register ("notifyActive", "()V", "")]
		protected unsafe void NotifyActive ()
		{
			// Nonvirtual with an empty connector: it runs only the Java UseCase notifyActive, and
			// the C# method is not virtual, so no subclass can replace it.
			const string __id = "notifyActive.()V";
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']/method[@name='notifyInactive' and count(parameter)=0]"
		[global::Android.Runtime.Register ("notifyInactive", "()V", "")]
		protected unsafe void NotifyInactive ()
		{
			// Same nonvirtual, no-argument pattern, for notifyInactive.
			const string __id = "notifyInactive.()V";
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']/method[@name='notifyReset' and count(parameter)=0]"
		[global::Android.Runtime.Register ("notifyReset", "()V", "")]
		protected unsafe void NotifyReset ()
		{
			// Same pattern for notifyReset; it is protected, so only subclasses can trigger it.
			const string __id = "notifyReset.()V";
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']/method[@name='notifyState' and count(parameter)=0]"
		[global::Android.Runtime.Register ("notifyState", "()V", "")]
		public unsafe void NotifyState ()
		{
			// Public, unlike the other notify methods, so code outside subclasses can call
			// notifyState.
			const string __id = "notifyState.()V";
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']/method[@name='notifyUpdated' and count(parameter)=0]"
		[global::Android.Runtime.Register ("notifyUpdated", "()V", "")]
		protected unsafe void NotifyUpdated ()
		{
			// Same nonvirtual pattern, for notifyUpdated.
			const string __id = "notifyUpdated.()V";
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Delegate cache for UseCase's own parameterless onBind callback.
		/// </summary>
		static Delegate? cb_onBind;
#pragma warning disable 0169
		static Delegate? GetOnBindHandler ()
		{
			if (cb_onBind == null)
				cb_onBind = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnBind);
			return cb_onBind;
		}

		/// <summary>
		/// Resolves only the receiver and calls the virtual OnBind, so a C# override is what Java
		/// reaches.
		/// </summary>
		static void n_OnBind (IntPtr jnienv, IntPtr native__this)
		{
			global::AndroidX.Camera.Core.UseCase __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnBind ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']/method[@name='onBind' and count(parameter)=0]"
		[global::Android.Runtime.Register ("onBind", "()V", "GetOnBindHandler")]
		public virtual unsafe void OnBind ()
		{
			const string __id = "onBind.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Delegate cache for onCameraControlReady callbacks.
		/// </summary>
		static Delegate? cb_onCameraControlReady;
#pragma warning disable 0169
		static Delegate? GetOnCameraControlReadyHandler ()
		{
			if (cb_onCameraControlReady == null)
				cb_onCameraControlReady = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnCameraControlReady);
			return cb_onCameraControlReady;
		}

		static void n_OnCameraControlReady (IntPtr jnienv, IntPtr native__this)
		{
			global::AndroidX.Camera.Core.UseCase __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Forwards to the virtual method, so a C# override runs.
			__this.OnCameraControlReady ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']/method[@name='onCameraControlReady' and count(parameter)=0]"
		[global::Android.Runtime.Register ("onCameraControlReady", "()V", "GetOnCameraControlReadyHandler")]
		public virtual unsafe void OnCameraControlReady ()
		{
			const string __id = "onCameraControlReady.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Delegate cache for onMergeConfig callbacks.
		/// </summary>
		static Delegate? cb_onMergeConfig_Landroidx_camera_core_impl_CameraInfoInternal_Landroidx_camera_core_impl_UseCaseConfig_Builder_;
#pragma warning disable 0169
		static Delegate? GetOnMergeConfig_Landroidx_camera_core_impl_CameraInfoInternal_Landroidx_camera_core_impl_UseCaseConfig_Builder_Handler ()
		{
			if (cb_onMergeConfig_Landroidx_camera_core_impl_CameraInfoInternal_Landroidx_camera_core_impl_UseCaseConfig_Builder_ == null)
				cb_onMergeConfig_Landroidx_camera_core_impl_CameraInfoInternal_Landroidx_camera_core_impl_UseCaseConfig_Builder_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_OnMergeConfig_Landroidx_camera_core_impl_CameraInfoInternal_Landroidx_camera_core_impl_UseCaseConfig_Builder_);
			return cb_onMergeConfig_Landroidx_camera_core_impl_CameraInfoInternal_Landroidx_camera_core_impl_UseCaseConfig_Builder_;
		}

		/// <summary>
		/// Resolves the camera info and builder peers without ownership and returns the override's
		/// configuration to Java, or Java null.
		/// </summary>
		static IntPtr n_OnMergeConfig_Landroidx_camera_core_impl_CameraInfoInternal_Landroidx_camera_core_impl_UseCaseConfig_Builder_ (IntPtr jnienv, IntPtr native__this, IntPtr native_cameraInfo, IntPtr native_builder)
		{
			global::AndroidX.Camera.Core.UseCase __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::AndroidX.Camera.Core.Impl.ICameraInfoInternal? cameraInfo = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.Impl.ICameraInfoInternal> (native_cameraInfo, JniHandleOwnership.DoNotTransfer);
			global::AndroidX.Camera.Core.Impl.IUseCaseConfigBuilder? builder = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.Impl.IUseCaseConfigBuilder> (native_builder, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.OnMergeConfig (cameraInfo!, builder!));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']/method[@name='onMergeConfig' and count(parameter)=2 and parameter[1][@type='androidx.camera.core.impl.CameraInfoInternal'] and parameter[2][@type='androidx.camera.core.impl.UseCaseConfig.Builder']]"
		[global::Android.Runtime.Register ("onMergeConfig", "(Landroidx/camera/core/impl/CameraInfoInternal;Landroidx/camera/core/impl/UseCaseConfig$Builder;)Landroidx/camera/core/impl/UseCaseConfig;", "GetOnMergeConfig_Landroidx_camera_core_impl_CameraInfoInternal_Landroidx_camera_core_impl_UseCaseConfig_Builder_Handler")]
		protected virtual unsafe global::AndroidX.Camera.Core.Impl.IUseCaseConfig? OnMergeConfig (global::AndroidX.Camera.Core.Impl.ICameraInfoInternal cameraInfo, global::AndroidX.Camera.Core.Impl.IUseCaseConfigBuilder builder)
		{
			const string __id = "onMergeConfig.(Landroidx/camera/core/impl/CameraInfoInternal;Landroidx/camera/core/impl/UseCaseConfig$Builder;)Landroidx/camera/core/impl/UseCaseConfig;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (cameraInfo == null ? IntPtr.Zero : ((global::Java.Lang.Object) cameraInfo).Handle);
				__args [1] = new JniArgumentValue (builder == null ? IntPtr.Zero : ((global::Java.Lang.Object) builder).Handle);
				// Virtual call with the camera info and builder handles in order.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.Impl.IUseCaseConfig> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps both arguments alive through the call.
				GC.KeepAlive (cameraInfo);
				GC.KeepAlive (builder);
			}
		}

		/// <summary>
		/// Delegate cache for onStateAttached callbacks.
		/// </summary>
		static Delegate? cb_onStateAttached;
#pragma warning disable 0169
		static Delegate? GetOnStateAttachedHandler ()
		{
			if (cb_onStateAttached == null)
				cb_onStateAttached = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnStateAttached);
			return cb_onStateAttached;
		}

		static void n_OnStateAttached (IntPtr jnienv, IntPtr native__this)
		{
			global::AndroidX.Camera.Core.UseCase __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Forwards to the virtual OnStateAttached, so a C# override runs.
			__this.OnStateAttached ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']/method[@name='onStateAttached' and count(parameter)=0]"
		[global::Android.Runtime.Register ("onStateAttached", "()V", "GetOnStateAttachedHandler")]
		public virtual unsafe void OnStateAttached ()
		{
			const string __id = "onStateAttached.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Delegate cache for onStateDetached callbacks.
		/// </summary>
		static Delegate? cb_onStateDetached;
#pragma warning disable 0169
		static Delegate? GetOnStateDetachedHandler ()
		{
			if (cb_onStateDetached == null)
				cb_onStateDetached = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnStateDetached);
			return cb_onStateDetached;
		}

		static void n_OnStateDetached (IntPtr jnienv, IntPtr native__this)
		{
			global::AndroidX.Camera.Core.UseCase __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Forwards to the virtual OnStateDetached.
			__this.OnStateDetached ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']/method[@name='onStateDetached' and count(parameter)=0]"
		[global::Android.Runtime.Register ("onStateDetached", "()V", "GetOnStateDetachedHandler")]
		public virtual unsafe void OnStateDetached ()
		{
			const string __id = "onStateDetached.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Delegate cache for onSuggestedStreamSpecImplementationOptionsUpdated callbacks.
		/// </summary>
		static Delegate? cb_onSuggestedStreamSpecImplementationOptionsUpdated_Landroidx_camera_core_impl_Config_;
#pragma warning disable 0169
		static Delegate? GetOnSuggestedStreamSpecImplementationOptionsUpdated_Landroidx_camera_core_impl_Config_Handler ()
		{
			if (cb_onSuggestedStreamSpecImplementationOptionsUpdated_Landroidx_camera_core_impl_Config_ == null)
				cb_onSuggestedStreamSpecImplementationOptionsUpdated_Landroidx_camera_core_impl_Config_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_OnSuggestedStreamSpecImplementationOptionsUpdated_Landroidx_camera_core_impl_Config_);
			return cb_onSuggestedStreamSpecImplementationOptionsUpdated_Landroidx_camera_core_impl_Config_;
		}

		/// <summary>
		/// Resolves the Config and returns the StreamSpec produced by the override, or Java null.
		/// </summary>
		static IntPtr n_OnSuggestedStreamSpecImplementationOptionsUpdated_Landroidx_camera_core_impl_Config_ (IntPtr jnienv, IntPtr native__this, IntPtr native_config)
		{
			global::AndroidX.Camera.Core.UseCase __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::AndroidX.Camera.Core.Impl.IConfig? config = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.Impl.IConfig> (native_config, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.OnSuggestedStreamSpecImplementationOptionsUpdated (config!));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']/method[@name='onSuggestedStreamSpecImplementationOptionsUpdated' and count(parameter)=1 and parameter[1][@type='androidx.camera.core.impl.Config']]"
		[global::Android.Runtime.Register ("onSuggestedStreamSpecImplementationOptionsUpdated", "(Landroidx/camera/core/impl/Config;)Landroidx/camera/core/impl/StreamSpec;", "GetOnSuggestedStreamSpecImplementationOptionsUpdated_Landroidx_camera_core_impl_Config_Handler")]
		protected virtual unsafe global::AndroidX.Camera.Core.Impl.StreamSpec? OnSuggestedStreamSpecImplementationOptionsUpdated (global::AndroidX.Camera.Core.Impl.IConfig config)
		{
			const string __id = "onSuggestedStreamSpecImplementationOptionsUpdated.(Landroidx/camera/core/impl/Config;)Landroidx/camera/core/impl/StreamSpec;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (config == null ? IntPtr.Zero : ((global::Java.Lang.Object) config).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the StreamSpec result, taking over the local reference.
				return global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.Impl.StreamSpec> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (config);
			}
		}

		/// <summary>
		/// Delegate cache for onSuggestedStreamSpecUpdated callbacks.
		/// </summary>
		static Delegate? cb_onSuggestedStreamSpecUpdated_Landroidx_camera_core_impl_StreamSpec_;
#pragma warning disable 0169
		static Delegate? GetOnSuggestedStreamSpecUpdated_Landroidx_camera_core_impl_StreamSpec_Handler ()
		{
			if (cb_onSuggestedStreamSpecUpdated_Landroidx_camera_core_impl_StreamSpec_ == null)
				cb_onSuggestedStreamSpecUpdated_Landroidx_camera_core_impl_StreamSpec_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_OnSuggestedStreamSpecUpdated_Landroidx_camera_core_impl_StreamSpec_);
			return cb_onSuggestedStreamSpecUpdated_Landroidx_camera_core_impl_StreamSpec_;
		}

		/// <summary>
		/// Passes the suggested StreamSpec to the override and returns the override's StreamSpec to
		/// Java.
		/// </summary>
		static IntPtr n_OnSuggestedStreamSpecUpdated_Landroidx_camera_core_impl_StreamSpec_ (IntPtr jnienv, IntPtr native__this, IntPtr native_suggestedStreamSpec)
		{
			global::AndroidX.Camera.Core.UseCase __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::AndroidX.Camera.Core.Impl.StreamSpec? suggestedStreamSpec = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.Impl.StreamSpec> (native_suggestedStreamSpec, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.OnSuggestedStreamSpecUpdated (suggestedStreamSpec!));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']/method[@name='onSuggestedStreamSpecUpdated' and count(parameter)=1 and parameter[1][@type='androidx.camera.core.impl.StreamSpec']]"
		[global::Android.Runtime.Register ("onSuggestedStreamSpecUpdated", "(Landroidx/camera/core/impl/StreamSpec;)Landroidx/camera/core/impl/StreamSpec;", "GetOnSuggestedStreamSpecUpdated_Landroidx_camera_core_impl_StreamSpec_Handler")]
		protected virtual unsafe global::AndroidX.Camera.Core.Impl.StreamSpec? OnSuggestedStreamSpecUpdated (global::AndroidX.Camera.Core.Impl.StreamSpec suggestedStreamSpec)
		{
			const string __id = "onSuggestedStreamSpecUpdated.(Landroidx/camera/core/impl/StreamSpec;)Landroidx/camera/core/impl/StreamSpec;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (suggestedStreamSpec == null ? IntPtr.Zero : ((global::Java.Lang.Object) suggestedStreamSpec).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the StreamSpec returned by the Java method.
				return global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.Impl.StreamSpec> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (suggestedStreamSpec);
			}
		}

		/// <summary>
		/// Delegate cache for UseCase's own parameterless onUnbind, distinct from the EventCallback
		/// one.
		/// </summary>
		static Delegate? cb_onUnbind;
#pragma warning disable 0169
		static Delegate? GetOnUnbindHandler ()
		{
			if (cb_onUnbind == null)
				cb_onUnbind = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnUnbind);
			return cb_onUnbind;
		}

		static void n_OnUnbind (IntPtr jnienv, IntPtr native__this)
		{
			global::AndroidX.Camera.Core.UseCase __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Forwards to the virtual OnUnbind.
			__this.OnUnbind ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']/method[@name='onUnbind' and count(parameter)=0]"
		[global::Android.Runtime.Register ("onUnbind", "()V", "GetOnUnbindHandler")]
		public virtual unsafe void OnUnbind ()
		{
			const string __id = "onUnbind.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Delegate cache for setTargetRotationInternal callbacks.
		/// </summary>
		static Delegate? cb_setTargetRotationInternal_I;
#pragma warning disable 0169
		/// <summary>
		/// PPI_Z means one int in and a boolean out.
		/// </summary>
		static Delegate? GetSetTargetRotationInternal_IHandler ()
		{
			if (cb_setTargetRotationInternal_I == null)
				cb_setTargetRotationInternal_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_Z) n_SetTargetRotationInternal_I);
			return cb_setTargetRotationInternal_I;
		}

		static bool n_SetTargetRotationInternal_I (IntPtr jnienv, IntPtr native__this, int targetRotation)
		{
			global::AndroidX.Camera.Core.UseCase __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The int rotation and the bool result cross unchanged.
			return __this.SetTargetRotationInternal (targetRotation);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']/method[@name='setTargetRotationInternal' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("setTargetRotationInternal", "(I)Z", "GetSetTargetRotationInternal_IHandler")]
		protected virtual unsafe bool SetTargetRotationInternal (int targetRotation)
		{
			const string __id = "setTargetRotationInternal.(I)Z";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (targetRotation);
			// Returns the Java boolean result of setTargetRotationInternal.
			return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']/method[@name='snapToSurfaceRotation' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("snapToSurfaceRotation", "(I)I", "")]
		public static unsafe int SnapToSurfaceRotation (int rotation)
		{
			// Static method: it is resolved through _members.StaticMethods on the UseCase class,
			// with no receiver and no peer.
			const string __id = "snapToSurfaceRotation.(I)I";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (rotation);
			// Passes the int through and returns the Java int result; nothing here checks its
			// range.
			return _members.StaticMethods.InvokeInt32Method (__id, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']/method[@name='unbindFromCamera' and count(parameter)=1 and parameter[1][@type='androidx.camera.core.impl.CameraInternal']]"
		[global::Android.Runtime.Register ("unbindFromCamera", "(Landroidx/camera/core/impl/CameraInternal;)V", "")]
		public unsafe void UnbindFromCamera (global::AndroidX.Camera.Core.Impl.ICameraInternal cameraInternal)
		{
			// Nonvirtual call to the Java UseCase unbindFromCamera. The empty connector means no
			// C# override is reachable from Java.
			const string __id = "unbindFromCamera.(Landroidx/camera/core/impl/CameraInternal;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (cameraInternal == null ? IntPtr.Zero : ((global::Java.Lang.Object) cameraInternal).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the camera alive until the call is done.
				GC.KeepAlive (cameraInternal);
			}
		}

		/// <summary>
		/// Delegate cache for updateSessionConfig callbacks.
		/// </summary>
		static Delegate? cb_updateSessionConfig_Landroidx_camera_core_impl_SessionConfig_;
#pragma warning disable 0169
		static Delegate? GetUpdateSessionConfig_Landroidx_camera_core_impl_SessionConfig_Handler ()
		{
			if (cb_updateSessionConfig_Landroidx_camera_core_impl_SessionConfig_ == null)
				cb_updateSessionConfig_Landroidx_camera_core_impl_SessionConfig_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_UpdateSessionConfig_Landroidx_camera_core_impl_SessionConfig_);
			return cb_updateSessionConfig_Landroidx_camera_core_impl_SessionConfig_;
		}

		static void n_UpdateSessionConfig_Landroidx_camera_core_impl_SessionConfig_ (IntPtr jnienv, IntPtr native__this, IntPtr native_sessionConfig)
		{
			global::AndroidX.Camera.Core.UseCase __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::AndroidX.Camera.Core.Impl.SessionConfig? sessionConfig = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.Impl.SessionConfig> (native_sessionConfig, JniHandleOwnership.DoNotTransfer);
			// A zero handle gives a null sessionConfig, which the ! operator passes through.
			__this.UpdateSessionConfig (sessionConfig!);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']/method[@name='updateSessionConfig' and count(parameter)=1 and parameter[1][@type='androidx.camera.core.impl.SessionConfig']]"
		[global::Android.Runtime.Register ("updateSessionConfig", "(Landroidx/camera/core/impl/SessionConfig;)V", "GetUpdateSessionConfig_Landroidx_camera_core_impl_SessionConfig_Handler")]
		protected virtual unsafe void UpdateSessionConfig (global::AndroidX.Camera.Core.Impl.SessionConfig sessionConfig)
		{
			const string __id = "updateSessionConfig.(Landroidx/camera/core/impl/SessionConfig;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (sessionConfig == null ? IntPtr.Zero : ((global::Java.Lang.Object) sessionConfig).Handle);
				// Virtual void call with the session configuration handle.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (sessionConfig);
			}
		}

		/// <summary>
		/// Delegate cache for updateSuggestedStreamSpec callbacks.
		/// </summary>
		static Delegate? cb_updateSuggestedStreamSpec_Landroidx_camera_core_impl_StreamSpec_;
#pragma warning disable 0169
		static Delegate? GetUpdateSuggestedStreamSpec_Landroidx_camera_core_impl_StreamSpec_Handler ()
		{
			if (cb_updateSuggestedStreamSpec_Landroidx_camera_core_impl_StreamSpec_ == null)
				cb_updateSuggestedStreamSpec_Landroidx_camera_core_impl_StreamSpec_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_UpdateSuggestedStreamSpec_Landroidx_camera_core_impl_StreamSpec_);
			return cb_updateSuggestedStreamSpec_Landroidx_camera_core_impl_StreamSpec_;
		}

		static void n_UpdateSuggestedStreamSpec_Landroidx_camera_core_impl_StreamSpec_ (IntPtr jnienv, IntPtr native__this, IntPtr native_suggestedStreamSpec)
		{
			global::AndroidX.Camera.Core.UseCase __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::AndroidX.Camera.Core.Impl.StreamSpec? suggestedStreamSpec = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.Impl.StreamSpec> (native_suggestedStreamSpec, JniHandleOwnership.DoNotTransfer);
			// Forwards the resolved StreamSpec to the virtual method.
			__this.UpdateSuggestedStreamSpec (suggestedStreamSpec!);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']/method[@name='updateSuggestedStreamSpec' and count(parameter)=1 and parameter[1][@type='androidx.camera.core.impl.StreamSpec']]"
		[global::Android.Runtime.Register ("updateSuggestedStreamSpec", "(Landroidx/camera/core/impl/StreamSpec;)V", "GetUpdateSuggestedStreamSpec_Landroidx_camera_core_impl_StreamSpec_Handler")]
		public virtual unsafe void UpdateSuggestedStreamSpec (global::AndroidX.Camera.Core.Impl.StreamSpec suggestedStreamSpec)
		{
			const string __id = "updateSuggestedStreamSpec.(Landroidx/camera/core/impl/StreamSpec;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (suggestedStreamSpec == null ? IntPtr.Zero : ((global::Java.Lang.Object) suggestedStreamSpec).Handle);
				// Void call; any effect happens on the Java side.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (suggestedStreamSpec);
			}
		}

		/// <summary>
		/// Delegate cache for updateSuggestedStreamSpecImplementationOptions callbacks.
		/// </summary>
		static Delegate? cb_updateSuggestedStreamSpecImplementationOptions_Landroidx_camera_core_impl_Config_;
#pragma warning disable 0169
		static Delegate? GetUpdateSuggestedStreamSpecImplementationOptions_Landroidx_camera_core_impl_Config_Handler ()
		{
			if (cb_updateSuggestedStreamSpecImplementationOptions_Landroidx_camera_core_impl_Config_ == null)
				cb_updateSuggestedStreamSpecImplementationOptions_Landroidx_camera_core_impl_Config_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_UpdateSuggestedStreamSpecImplementationOptions_Landroidx_camera_core_impl_Config_);
			return cb_updateSuggestedStreamSpecImplementationOptions_Landroidx_camera_core_impl_Config_;
		}

		static void n_UpdateSuggestedStreamSpecImplementationOptions_Landroidx_camera_core_impl_Config_ (IntPtr jnienv, IntPtr native__this, IntPtr native_config)
		{
			global::AndroidX.Camera.Core.UseCase __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.UseCase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::AndroidX.Camera.Core.Impl.IConfig? config = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.Impl.IConfig> (native_config, JniHandleOwnership.DoNotTransfer);
			// Forwards the resolved Config to the virtual method.
			__this.UpdateSuggestedStreamSpecImplementationOptions (config!);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='UseCase']/method[@name='updateSuggestedStreamSpecImplementationOptions' and count(parameter)=1 and parameter[1][@type='androidx.camera.core.impl.Config']]"
		[global::Android.Runtime.Register ("updateSuggestedStreamSpecImplementationOptions", "(Landroidx/camera/core/impl/Config;)V", "GetUpdateSuggestedStreamSpecImplementationOptions_Landroidx_camera_core_impl_Config_Handler")]
		public virtual unsafe void UpdateSuggestedStreamSpecImplementationOptions (global::AndroidX.Camera.Core.Impl.IConfig config)
		{
			const string __id = "updateSuggestedStreamSpecImplementationOptions.(Landroidx/camera/core/impl/Config;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (config == null ? IntPtr.Zero : ((global::Java.Lang.Object) config).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the Config alive until Java has used its handle.
				GC.KeepAlive (config);
			}
		}

	}
}
