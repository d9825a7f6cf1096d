/*
 * Lets managed code read a Java FocusMeteringAction and assemble one through its nested Builder,
 * with every member forwarding to the Java object over JNI. The getters on FocusMeteringAction
 * read values from the Java object through the shared _members lookup table and wrap Java lists as
 * IList. A Builder is created by one of three constructors, then changed with AddPoint,
 * RemovePoints, SetAutoCancelDuration or DisableAutoCancel, each of which returns the builder Java
 * hands back so calls can be chained. Build then yields a new FocusMeteringAction wrapper. The
 * static n_* methods, whose delegates are made on first use by the Get*Handler methods, let Java
 * calls on a managed subclass reach the virtual managed methods.
 */
using System;
using System.Collections.Generic;

using Android.Runtime;
using Java.Interop;

namespace AndroidX.Camera.Core {
	// Metadata.xml XPath class reference: path="/api/package[@name='androidx.camera.core']/class[@name='FocusMeteringAction']"
	[global::Android.Runtime.Register ("androidx/camera/core/FocusMeteringAction", DoNotGenerateAcw=true)]
	public sealed class FocusMeteringAction : global::Java.Lang.Object {
		/// <summary>
		/// Holds the cached JNI class and method lookups for this type, keyed by the Java class
		/// name, so that name must match the Java type exactly or every member lookup fails.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("androidx/camera/core/FocusMeteringAction", typeof (FocusMeteringAction));

		/// <summary>
		/// Raw JNI handle of the Java class, shared by every instance and taken from the same table
		/// as all other members.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports this class's own Java class to the Java.Lang.Object base, paired with
		/// ThresholdType below.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java reference that already exists; transfer tells the wrapper whether it takes
		/// over that reference or only borrows it. GetObject in Builder.Build relies on this
		/// constructor to turn a returned handle into a managed object.
		/// </summary>
		internal FocusMeteringAction (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		public long AutoCancelDurationInMillis {
			// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='FocusMeteringAction']/method[@name='getAutoCancelDurationInMillis' and count(parameter)=0]"
			[Register ("getAutoCancelDurationInMillis", "()J", "")]
			get {
				// The id pairs the Java method name with its JNI signature; "()J" means no
				// arguments and a Java long result, so the value maps straight to a C# long.
				const string __id = "getAutoCancelDurationInMillis.()J";
			// Every read is a fresh JNI call, and nothing is cached on the managed side, so the
			// value is whatever the Java object reports at that moment.
			return _members.InstanceMethods.InvokeAbstractInt64Method (__id, this, null);
			}
		}

		public bool IsAutoCancelEnabled {
			// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='FocusMeteringAction']/method[@name='isAutoCancelEnabled' and count(parameter)=0]"
			[Register ("isAutoCancelEnabled", "()Z", "")]
			get {
				// "()Z" is the JNI signature for a no-argument method that returns a Java boolean.
				const string __id = "isAutoCancelEnabled.()Z";
			return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
			}
		}

		public global::System.Collections.Generic.IList<global::AndroidX.Camera.Core.MeteringPoint> MeteringPointsAe {
			// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='FocusMeteringAction']/method[@name='getMeteringPointsAe' and count(parameter)=0]"
			[Register ("getMeteringPointsAe", "()Ljava/util/List;", "")]
			get {
				const string __id = "getMeteringPointsAe.()Ljava/util/List;";
			// The local reference from the Java call is handed to JavaList with TransferLocalRef,
			// so the wrapper owns it and this getter needs no separate delete.
			return global::Android.Runtime.JavaList<global::AndroidX.Camera.Core.MeteringPoint>.FromJniHandle(_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public global::System.Collections.Generic.IList<global::AndroidX.Camera.Core.MeteringPoint> MeteringPointsAf {
			// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='FocusMeteringAction']/method[@name='getMeteringPointsAf' and count(parameter)=0]"
			[Register ("getMeteringPointsAf", "()Ljava/util/List;", "")]
			get {
				const string __id = "getMeteringPointsAf.()Ljava/util/List;";
			// Follows the same path as MeteringPointsAe and differs only in the Java getter it
			// calls.
			return global::Android.Runtime.JavaList<global::AndroidX.Camera.Core.MeteringPoint>.FromJniHandle(_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public global::System.Collections.Generic.IList<global::AndroidX.Camera.Core.MeteringPoint> MeteringPointsAwb {
			// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='FocusMeteringAction']/method[@name='getMeteringPointsAwb' and count(parameter)=0]"
			[Register ("getMeteringPointsAwb", "()Ljava/util/List;", "")]
			get {
				const string __id = "getMeteringPointsAwb.()Ljava/util/List;";
			// Same as the other two list getters; each call returns a new wrapper around whatever
			// list the Java method returns.
			return global::Android.Runtime.JavaList<global::AndroidX.Camera.Core.MeteringPoint>.FromJniHandle(_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		// Metadata.xml XPath class reference: path="/api/package[@name='androidx.camera.core']/class[@name='FocusMeteringAction.Builder']"
		[global::Android.Runtime.Register ("androidx/camera/core/FocusMeteringAction$Builder", DoNotGenerateAcw=true)]
		public class Builder : global::Java.Lang.Object {
			/// <summary>
			/// The nested type has its own lookup table keyed by the "$" form of the nested Java
			/// name, separate from the outer class's table.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("androidx/camera/core/FocusMeteringAction$Builder", typeof (Builder));

			/// <summary>
			/// The new modifier hides the outer class_ref, so inside Builder the name refers to the
			/// Builder class handle.
			/// </summary>
			internal new static IntPtr class_ref {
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
			/// Used when Java hands back an existing builder reference, so that a managed wrapper
			/// is made without creating another Java object.
			/// </summary>
			protected Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='androidx.camera.core']/class[@name='FocusMeteringAction.Builder']/constructor[@name='FocusMeteringAction.Builder' and count(parameter)=1 and parameter[1][@type='androidx.camera.core.FocusMeteringAction']]"
			[Register (".ctor", "(Landroidx/camera/core/FocusMeteringAction;)V", "")]
			public unsafe Builder (global::AndroidX.Camera.Core.FocusMeteringAction action) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A non-zero Handle means a Java peer is already attached, so the constructor
				// returns instead of creating a second Java object.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// The argument slot lives on the stack and is only valid for the duration of
					// this constructor call.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null action is passed to the Java constructor as a null reference; how
					// that is handled is up to the Java side.
					__args [0] = new JniArgumentValue ((action == null) ? IntPtr.Zero : ((global::Java.Lang.Object) action).Handle);
					// Passing GetType() rather than the Builder type lets a managed subclass be
					// created with its own Java class.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Landroidx/camera/core/FocusMeteringAction;)V", GetType (), __args);
					// The handle must be set before FinishCreateInstance, so the managed object is
					// already bound to its Java peer when the Java constructor runs and can call
					// back into it.
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Landroidx/camera/core/FocusMeteringAction;)V", this, __args);
				} finally {
					// Only the raw handle of action went to Java, so KeepAlive stops the wrapper
					// from being collected and its reference released before the call has
					// finished.
					global::System.GC.KeepAlive (action);
				}
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='androidx.camera.core']/class[@name='FocusMeteringAction.Builder']/constructor[@name='FocusMeteringAction.Builder' and count(parameter)=1 and parameter[1][@type='androidx.camera.core.MeteringPoint']]"
			[Register (".ctor", "(Landroidx/camera/core/MeteringPoint;)V", "")]
			public unsafe Builder (global::AndroidX.Camera.Core.MeteringPoint point) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Same construction sequence as the action overload, seeded with a single
				// MeteringPoint instead.
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((point == null) ? IntPtr.Zero : ((global::Java.Lang.Object) point).Handle);
					var __r = _members.InstanceMethods.StartCreateInstance ("(Landroidx/camera/core/MeteringPoint;)V", GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Landroidx/camera/core/MeteringPoint;)V", this, __args);
				} finally {
					global::System.GC.KeepAlive (point);
				}
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='androidx.camera.core']/class[@name='FocusMeteringAction.Builder']/constructor[@name='FocusMeteringAction.Builder' and count(parameter)=2 and parameter[1][@type='androidx.camera.core.MeteringPoint'] and parameter[2][@type='int']]"
			[Register (".ctor", "(Landroidx/camera/core/MeteringPoint;I)V", "")]
			public unsafe Builder (global::AndroidX.Camera.Core.MeteringPoint point, int meteringMode) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue ((point == null) ? IntPtr.Zero : ((global::Java.Lang.Object) point).Handle);
					// meteringMode is passed as a plain Java int with no managed range check;
					// which values are valid is decided by the Java constructor.
					__args [1] = new JniArgumentValue (meteringMode);
					var __r = _members.InstanceMethods.StartCreateInstance ("(Landroidx/camera/core/MeteringPoint;I)V", GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Landroidx/camera/core/MeteringPoint;I)V", this, __args);
				} finally {
					global::System.GC.KeepAlive (point);
				}
			}

			/// <summary>
			/// Caches the delegate for the one-argument AddPoint callback so it is made at most
			/// once in normal use.
			/// </summary>
			static Delegate? cb_addPoint_Landroidx_camera_core_MeteringPoint_;
#pragma warning disable 0169
			/// <summary>
			/// The Register attribute on AddPoint names this method, and it is used when a managed
			/// subclass that overrides AddPoint is registered with Java.
			/// </summary>
			static Delegate GetAddPoint_Landroidx_camera_core_MeteringPoint_Handler ()
			{
				if (cb_addPoint_Landroidx_camera_core_MeteringPoint_ == null)
					cb_addPoint_Landroidx_camera_core_MeteringPoint_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_AddPoint_Landroidx_camera_core_MeteringPoint_);
				return cb_addPoint_Landroidx_camera_core_MeteringPoint_;
			}

			/// <summary>
			/// Entry point for Java calls. It finds the managed Builder for native__this and wraps
			/// point without taking ownership, since Java still owns both references. It then calls
			/// the virtual AddPoint so an override runs, and returns a new local reference to the
			/// result.
			/// </summary>
			static IntPtr n_AddPoint_Landroidx_camera_core_MeteringPoint_ (IntPtr jnienv, IntPtr native__this, IntPtr native_point)
			{
				global::AndroidX.Camera.Core.FocusMeteringAction.Builder __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.FocusMeteringAction.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::AndroidX.Camera.Core.MeteringPoint? point = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.MeteringPoint> (native_point, JniHandleOwnership.DoNotTransfer);
				// ToLocalJniHandle gives Java its own local reference to the returned builder,
				// independent of the managed wrapper's reference.
				IntPtr __ret = global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.AddPoint (point));
				return __ret;
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='FocusMeteringAction.Builder']/method[@name='addPoint' and count(parameter)=1 and parameter[1][@type='androidx.camera.core.MeteringPoint']]"
			[Register ("addPoint", "(Landroidx/camera/core/MeteringPoint;)Landroidx/camera/core/FocusMeteringAction$Builder;", "GetAddPoint_Landroidx_camera_core_MeteringPoint_Handler")]
			public virtual unsafe global::AndroidX.Camera.Core.FocusMeteringAction.Builder AddPoint (global::AndroidX.Camera.Core.MeteringPoint point)
			{
				// Dispatches virtually on the Java object, so the Java class of this builder
				// decides which addPoint runs.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((point == null) ? IntPtr.Zero : ((global::Java.Lang.Object) point).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("addPoint.(Landroidx/camera/core/MeteringPoint;)Landroidx/camera/core/FocusMeteringAction$Builder;", this, __args);
					// TransferLocalRef hands the returned local reference to the wrapper; the !
					// only silences the nullable warning, so a null Java result still comes back
					// as null.
					return global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.FocusMeteringAction.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					// point must stay reachable until Java has finished with its raw handle.
					global::System.GC.KeepAlive (point);
				}
			}

			static Delegate? cb_addPoint_Landroidx_camera_core_MeteringPoint_I;
#pragma warning disable 0169
			static Delegate GetAddPoint_Landroidx_camera_core_MeteringPoint_IHandler ()
			{
				if (cb_addPoint_Landroidx_camera_core_MeteringPoint_I == null)
					cb_addPoint_Landroidx_camera_core_MeteringPoint_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_L) n_AddPoint_Landroidx_camera_core_MeteringPoint_I);
				return cb_addPoint_Landroidx_camera_core_MeteringPoint_I;
			}

			/// <summary>
			/// Same as the one-argument callback, with meteringMode forwarded unchanged to the
			/// two-argument overload.
			/// </summary>
			static IntPtr n_AddPoint_Landroidx_camera_core_MeteringPoint_I (IntPtr jnienv, IntPtr native__this, IntPtr native_point, int meteringMode)
			{
				global::AndroidX.Camera.Core.FocusMeteringAction.Builder __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.FocusMeteringAction.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::AndroidX.Camera.Core.MeteringPoint? point = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.MeteringPoint> (native_point, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.AddPoint (point, meteringMode));
				return __ret;
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='FocusMeteringAction.Builder']/method[@name='addPoint' and count(parameter)=2 and parameter[1][@type='androidx.camera.core.MeteringPoint'] and parameter[2][@type='int']]"
			[Register ("addPoint", "(Landroidx/camera/core/MeteringPoint;I)Landroidx/camera/core/FocusMeteringAction$Builder;", "GetAddPoint_Landroidx_camera_core_MeteringPoint_IHandler")]
			public virtual unsafe global::AndroidX.Camera.Core.FocusMeteringAction.Builder AddPoint (global::AndroidX.Camera.Core.MeteringPoint point, int meteringMode)
			{
				// Mirrors the one-argument AddPoint, with meteringMode as a second stack argument.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue ((point == null) ? IntPtr.Zero : ((global::Java.Lang.Object) point).Handle);
					__args [1] = new JniArgumentValue (meteringMode);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("addPoint.(Landroidx/camera/core/MeteringPoint;I)Landroidx/camera/core/FocusMeteringAction$Builder;", this, __args);
					return global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.FocusMeteringAction.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					global::System.GC.KeepAlive (point);
				}
			}

			/// <summary>
			/// Cached delegate for the build callback.
			/// </summary>
			static Delegate? cb_build;
#pragma warning disable 0169
			static Delegate GetBuildHandler ()
			{
				if (cb_build == null)
					cb_build = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Build);
				return cb_build;
			}

			/// <summary>
			/// Lets a Java call to build on a managed subclass reach the virtual Build and returns
			/// the resulting action as a local reference.
			/// </summary>
			static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
			{
				global::AndroidX.Camera.Core.FocusMeteringAction.Builder __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.FocusMeteringAction.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				IntPtr __ret = global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Build ());
				return __ret;
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='FocusMeteringAction.Builder']/method[@name='build' and count(parameter)=0]"
			[Register ("build", "()Landroidx/camera/core/FocusMeteringAction;", "GetBuildHandler")]
			public virtual unsafe global::AndroidX.Camera.Core.FocusMeteringAction Build ()
			{
				const string __id = "build.()Landroidx/camera/core/FocusMeteringAction;";
				try {
					// Build takes no arguments, so null is passed for the argument pointer.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// The returned action is wrapped through FocusMeteringAction's internal
					// reference constructor, taking over the local reference.
					return global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.FocusMeteringAction> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}

			/// <summary>
			/// Cached delegate for the disableAutoCancel callback.
			/// </summary>
			static Delegate? cb_disableAutoCancel;
#pragma warning disable 0169
			static Delegate GetDisableAutoCancelHandler ()
			{
				if (cb_disableAutoCancel == null)
					cb_disableAutoCancel = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_DisableAutoCancel);
				return cb_disableAutoCancel;
			}

			/// <summary>
			/// Java entry point that forwards to the virtual DisableAutoCancel and returns the
			/// resulting builder.
			/// </summary>
			static IntPtr n_DisableAutoCancel (IntPtr jnienv, IntPtr native__this)
			{
				global::AndroidX.Camera.Core.FocusMeteringAction.Builder __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.FocusMeteringAction.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				IntPtr __ret = global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.DisableAutoCancel ());
				return __ret;
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='FocusMeteringAction.Builder']/method[@name='disableAutoCancel' and count(parameter)=0]"
			[Register ("disableAutoCancel", "()Landroidx/camera/core/FocusMeteringAction$Builder;", "GetDisableAutoCancelHandler")]
			public virtual unsafe global::AndroidX.Camera.Core.FocusMeteringAction.Builder DisableAutoCancel ()
			{
				const string __id = "disableAutoCancel.()Landroidx/camera/core/FocusMeteringAction$Builder;";
				try {
					// Each call is a Java call; this wrapper keeps no auto-cancel flag of its own,
					// so FocusMeteringAction.IsAutoCancelEnabled reflects only what Java records.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.FocusMeteringAction.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}

			/// <summary>
			/// Cached delegate for the removePoints callback.
			/// </summary>
			static Delegate? cb_removePoints_I;
#pragma warning disable 0169
			static Delegate GetRemovePoints_IHandler ()
			{
				if (cb_removePoints_I == null)
					cb_removePoints_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_RemovePoints_I);
				return cb_removePoints_I;
			}

			/// <summary>
			/// Forwards the Java int meteringMode unchanged to the virtual RemovePoints.
			/// </summary>
			static IntPtr n_RemovePoints_I (IntPtr jnienv, IntPtr native__this, int meteringMode)
			{
				global::AndroidX.Camera.Core.FocusMeteringAction.Builder __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.FocusMeteringAction.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				IntPtr __ret = global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.RemovePoints (meteringMode));
				return __ret;
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='FocusMeteringAction.Builder']/method[@name='removePoints' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("removePoints", "(I)Landroidx/camera/core/FocusMeteringAction$Builder;", "GetRemovePoints_IHandler")]
			public virtual unsafe global::AndroidX.Camera.Core.FocusMeteringAction.Builder RemovePoints (int meteringMode)
			{
				const string __id = "removePoints.(I)Landroidx/camera/core/FocusMeteringAction$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// meteringMode goes to Java unchecked; which points are removed for a given
					// value is decided by the Java builder.
					__args [0] = new JniArgumentValue (meteringMode);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.FocusMeteringAction.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}

			/// <summary>
			/// Cached delegate for the setAutoCancelDuration callback.
			/// </summary>
			static Delegate? cb_setAutoCancelDuration_JLjava_util_concurrent_TimeUnit_;
#pragma warning disable 0169
			static Delegate GetSetAutoCancelDuration_JLjava_util_concurrent_TimeUnit_Handler ()
			{
				if (cb_setAutoCancelDuration_JLjava_util_concurrent_TimeUnit_ == null)
					cb_setAutoCancelDuration_JLjava_util_concurrent_TimeUnit_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJL_L) n_SetAutoCancelDuration_JLjava_util_concurrent_TimeUnit_);
				return cb_setAutoCancelDuration_JLjava_util_concurrent_TimeUnit_;
			}

			/// <summary>
			/// Wraps timeUnit without taking ownership and passes both it and duration to the
			/// virtual SetAutoCancelDuration; a null Java unit becomes a null wrapper.
			/// </summary>
			static IntPtr n_SetAutoCancelDuration_JLjava_util_concurrent_TimeUnit_ (IntPtr jnienv, IntPtr native__this, long duration, IntPtr native_timeUnit)
			{
				global::AndroidX.Camera.Core.FocusMeteringAction.Builder __this = global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.FocusMeteringAction.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Java.Util.Concurrent.TimeUnit? timeUnit = global::Java.Lang.Object.GetObject<global::Java.Util.Concurrent.TimeUnit> (native_timeUnit, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.SetAutoCancelDuration (duration, timeUnit));
				return __ret;
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.core']/class[@name='FocusMeteringAction.Builder']/method[@name='setAutoCancelDuration' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='java.util.concurrent.TimeUnit']]"
			[Register ("setAutoCancelDuration", "(JLjava/util/concurrent/TimeUnit;)Landroidx/camera/core/FocusMeteringAction$Builder;", "GetSetAutoCancelDuration_JLjava_util_concurrent_TimeUnit_Handler")]
			public virtual unsafe global::AndroidX.Camera.Core.FocusMeteringAction.Builder SetAutoCancelDuration (long duration, global::Java.Util.Concurrent.TimeUnit? timeUnit)
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					// duration is a Java long passed by value; its meaning depends on timeUnit,
					// and any conversion to milliseconds happens in Java.
					__args [0] = new JniArgumentValue (duration);
					__args [1] = new JniArgumentValue ((timeUnit == null) ? IntPtr.Zero : ((global::Java.Lang.Object) timeUnit).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("setAutoCancelDuration.(JLjava/util/concurrent/TimeUnit;)Landroidx/camera/core/FocusMeteringAction$Builder;", this, __args);
					return global::Java.Lang.Object.GetObject<global::AndroidX.Camera.Core.FocusMeteringAction.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					// Only timeUnit is kept alive, because duration is a plain value with no Java
					// reference to protect.
					global::System.GC.KeepAlive (timeUnit);
				}
			}
		}
	}
}
