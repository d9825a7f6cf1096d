/*
 * Declares the managed view of the Java Camera interface: four properties, each bound to a Java
 * getter (ExtendedConfig also to a setter), plus IsUseCasesCombinationSupported, which has a body
 * here and calls Java directly through a static lookup table. The Register attributes on the
 * properties name handlers on ICameraInvoker. The array method's handler lives in this interface:
 * it turns the Java array into a managed one, calls the method and copies the elements back, so
 * both sides end up seeing the same contents.
 */
using System;

using Android.Runtime;
using Java.Interop;

namespace AndroidX.Camera.Core {
	// Metadata.xml XPath interface reference: path="/api/package[@name='androidx.camera.core']/interface[@name='Camera']"
	[Register ("androidx/camera/core/Camera", "", "AndroidX.Camera.Core.ICameraInvoker")]
	public interface ICamera : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
		/// <summary>
		/// The lookup table is flagged as an interface, so method ids are resolved against the Java
		/// interface rather than a concrete class.
		/// </summary>
		private static readonly JniPeerMembers _members = new XAPeerMembers ("androidx/camera/core/Camera", typeof (ICamera), isInterface: true);

		global::AndroidX.Camera.Core.ICameraControl CameraControl {
			// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/interface[@name='Camera']/method[@name='getCameraControl' and count(parameter)=0]"
			[Register ("getCameraControl", "()Landroidx/camera/core/CameraControl;", "GetGetCameraControlHandler:AndroidX.Camera.Core.ICameraInvoker, Xamarin.AndroidX.Camera.Core")]
			get;
		}

		global::AndroidX.Camera.Core.ICameraInfo CameraInfo {
			// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/interface[@name='Camera']/method[@name='getCameraInfo' and count(parameter)=0]"
			[Register ("getCameraInfo", "()Landroidx/camera/core/CameraInfo;", "GetGetCameraInfoHandler:AndroidX.Camera.Core.ICameraInvoker, Xamarin.AndroidX.Camera.Core")]
			get;
		}

		/// <summary>
		/// The set is exposed as the non-generic Java LinkedHashSet, so callers must cast its
		/// elements themselves.
		/// </summary>
		global::Java.Util.LinkedHashSet CameraInternals {
			// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/interface[@name='Camera']/method[@name='getCameraInternals' and count(parameter)=0]"
			[Register ("getCameraInternals", "()Ljava/util/LinkedHashSet;", "GetGetCameraInternalsHandler:AndroidX.Camera.Core.ICameraInvoker, Xamarin.AndroidX.Camera.Core")]
			get;
		}

		global::AndroidX.Camera.Core.Impl.ICameraConfig ExtendedConfig {
			// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/interface[@name='Camera']/method[@name='getExtendedConfig' and count(parameter)=0]"
			[Register ("getExtendedConfig", "()Landroidx/camera/core/impl/CameraConfig;", "GetGetExtendedConfigHandler:AndroidX.Camera.Core.ICameraInvoker, Xamarin.AndroidX.Camera.Core")]
			get;
			// The setter is bound to its own Java method and handler, separate from the getter's.
			[Register ("setExtendedConfig", "(Landroidx/camera/core/impl/CameraConfig;)V", "GetSetExtendedConfig_Landroidx_camera_core_impl_CameraConfig_Handler:AndroidX.Camera.Core.ICameraInvoker, Xamarin.AndroidX.Camera.Core")]
			set;
		}

		/// <summary>
		/// Cached delegate for the callback that lets Java call an implementation of
		/// IsUseCasesCombinationSupported.
		/// </summary>
		private static Delegate? cb_isUseCasesCombinationSupported_arrayLandroidx_camera_core_UseCase_;
#pragma warning disable 0169
		private static Delegate GetIsUseCasesCombinationSupported_arrayLandroidx_camera_core_UseCase_Handler ()
		{
			if (cb_isUseCasesCombinationSupported_arrayLandroidx_camera_core_UseCase_ == null)
				cb_isUseCasesCombinationSupported_arrayLandroidx_camera_core_UseCase_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_IsUseCasesCombinationSupported_arrayLandroidx_camera_core_UseCase_);
			return cb_isUseCasesCombinationSupported_arrayLandroidx_camera_core_UseCase_;
		}

		/// <summary>
		/// Converts the Java array to managed UseCase objects without taking ownership, calls the
		/// implementation, then writes the managed elements back into the Java array so changes the
		/// implementation made are visible to the Java caller. A null Java array stays null and
		/// nothing is copied back.
		/// </summary>
		private static bool n_IsUseCasesCombinationSupported_arrayLandroidx_camera_core_UseCase_ (IntPtr jnienv, IntPtr native__this, IntPtr native_useCases)
		{
			global::AndroidX.Camera.Core.ICamera __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.ICamera> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::AndroidX.Camera.Core.UseCase[]? useCases = (global::AndroidX.Camera.Core.UseCase[]?) global::Android.Runtime.JNIEnv.GetArray (native_useCases, JniHandleOwnership.DoNotTransfer, typeof (global::AndroidX.Camera.Core.UseCase));
			bool __ret = __this.IsUseCasesCombinationSupported (useCases);
			if (useCases != null)
				global::Android.Runtime.JNIEnv.CopyArray (useCases, native_useCases);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/interface[@name='Camera']/method[@name='isUseCasesCombinationSupported' and count(parameter)=1 and parameter[1][@type='androidx.camera.core.UseCase...']]"
		[Register ("isUseCasesCombinationSupported", "([Landroidx/camera/core/UseCase;)Z", "GetIsUseCasesCombinationSupported_arrayLandroidx_camera_core_UseCase_Handler:AndroidX.Camera.Core.ICamera, Xamarin.AndroidX.Camera.Core")]
		unsafe bool IsUseCasesCombinationSupported (params global::AndroidX.Camera.Core.UseCase[]? useCases)
		{
			const string __id = "isUseCasesCombinationSupported.([Landroidx/camera/core/UseCase;)Z";
			// A Java array holding the elements' handles is built before the call, because JNI
			// cannot take a managed array.
			IntPtr native_useCases = global::Android.Runtime.JNIEnv.NewArray (useCases);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_useCases);
				// Dispatches virtually, so the Java object's own isUseCasesCombinationSupported
				// decides the result.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			} finally {
				// Copying back reflects any element changes Java made into the caller's managed
				// array, and the local array reference is then deleted, since nothing else owns
				// it.
				if (useCases != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_useCases, useCases);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_useCases);
				}
				// Keeps the managed array and its elements reachable until the Java call and the
				// copy-back have finished.
				global::System.GC.KeepAlive (useCases);
			}
		}
	}
}
