/*
 * Wraps the Java ChipGroup view for .NET and lets managed subclasses override its Java methods.
 * Managed calls go from a property or method through _members.InstanceMethods, keyed by a
 * "name.signature" string. Java calls enter through the connector named in each Register
 * attribute, which builds and caches a cb_ delegate to an n_ stub; the stub finds the managed peer
 * and calls the virtual member. Invoker classes wrap Java listeners for managed callers,
 * Implementor classes wrap .NET handlers for Java, and the CheckedChange and CheckedStateChange
 * events each share one Implementor through a weak field.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Google.Android.Material.Chip;

[global::Android.Runtime.Register ("com/google/android/material/chip/ChipGroup", DoNotGenerateAcw=true)]
public partial class ChipGroup :  global::Google.Android.Material.Internal.FlowLayout {
	/// <summary>
	/// Caches the Java class and the method IDs for ChipGroup; every Invoke* call below looks a
	/// method up by its "name.signature" string, which must match the Java declaration exactly or
	/// the lookup fails at run time.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/android/material/chip/ChipGroup", typeof (ChipGroup));

	/// <summary>
	/// Each cb_ field caches the delegate its Get*Handler method builds on first request; holding
	/// it in a static field keeps the delegate reachable, so the entry point Java calls through is
	/// not collected.
	/// </summary>
	static Delegate? cb_getCheckedChipId;
	static Delegate? cb_getCheckedChipIds;
	static Delegate? cb_getChipSpacingHorizontal;
	static Delegate? cb_setChipSpacingHorizontal_I;
	static Delegate? cb_getChipSpacingVertical;
	static Delegate? cb_setChipSpacingVertical_I;
	static Delegate? cb_isSelectionRequired;
	static Delegate? cb_setSelectionRequired_Z;
	static Delegate? cb_isSingleSelection;
	static Delegate? cb_setSingleSelection_Z;
	static Delegate? cb_check_I;
	static Delegate? cb_clearCheck;
	static Delegate? cb_setChipSpacing_I;
	static Delegate? cb_setChipSpacingHorizontalResource_I;
	static Delegate? cb_setChipSpacingResource_I;
	static Delegate? cb_setChipSpacingVerticalResource_I;
	static Delegate? cb_setDividerDrawableHorizontal_Landroid_graphics_drawable_Drawable_;
	static Delegate? cb_setDividerDrawableVertical_Landroid_graphics_drawable_Drawable_;
	static Delegate? cb_setFlexWrap_I;
	static Delegate? cb_setOnCheckedChangeListener_Lcom_google_android_material_chip_ChipGroup_OnCheckedChangeListener_;
	static Delegate? cb_setOnCheckedStateChangeListener_Lcom_google_android_material_chip_ChipGroup_OnCheckedStateChangeListener_;
	static Delegate? cb_setShowDividerHorizontal_I;
	static Delegate? cb_setShowDividerVertical_I;
	static Delegate? cb_setSingleLine_I;
	static Delegate? cb_setSingleSelection_I;

	/// <summary>
	/// Raw handle of the Java ChipGroup class, read from the shared member cache on each access.
	/// </summary>
	internal static IntPtr class_ref {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	/// <summary>
	/// Hands the base Java.Lang.Object code this type's member cache.
	/// </summary>
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members; }
	}

	/// <summary>
	/// ThresholdClass and ThresholdType identify the Java class and managed type this binding
	/// matches, for runtime code that checks whether an instance is a managed subclass.
	/// </summary>
	protected override IntPtr ThresholdClass {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	protected override global::System.Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// Used when the runtime wraps a Java ChipGroup that already exists; transfer says whether the
	/// wrapper takes over javaReference or only borrows it.
	/// </summary>
	protected ChipGroup (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
	{
	}

	/// <summary>
	/// Creates a new Java ChipGroup for context; the base call passes a zero handle so no Java
	/// object is made there, and this body makes it instead.
	/// </summary>
	[Register (".ctor", "(Landroid/content/Context;)V", "")]
	public unsafe ChipGroup (global::Android.Content.Context context) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		const string __id = "(Landroid/content/Context;)V";

		// A non-zero Handle at this point means a Java object is already attached to this wrapper,
		// so a second one is not created.
		if (Handle != IntPtr.Zero)
			return;

		try {
			// One argument slot on the stack; it only has to live for the JNI calls in this block.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null context becomes a null Java reference.
			__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			// GetType() rather than typeof(ChipGroup) is passed, so a managed subclass is created
			// as its own Java class; SetHandle takes over the returned local reference before
			// FinishCreateInstance completes construction with the same arguments.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
		} finally {
			// Keeps context reachable until here, so its Java reference cannot be released while
			// its raw Handle in the argument array is still in use.
			global::System.GC.KeepAlive (context);
		}
	}

	/// <summary>
	/// Same creation steps as the single-argument constructor, with an attribute set as used when a
	/// view is inflated from layout XML.
	/// </summary>
	[Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
	public unsafe ChipGroup (global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		const string __id = "(Landroid/content/Context;Landroid/util/AttributeSet;)V";

		if (Handle != IntPtr.Zero)
			return;

		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			// IAttributeSet is an interface, so it is cast through object to Java.Lang.Object to
			// reach its Handle; an implementation that is not a Java.Lang.Object throws
			// InvalidCastException here.
			__args [1] = new JniArgumentValue (attrs == null ? IntPtr.Zero : ((global::Java.Lang.Object) (object) attrs).Handle);
			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
		} finally {
			// Both arguments stay reachable until every JNI call that read their handles has
			// finished.
			global::System.GC.KeepAlive (context);
			global::System.GC.KeepAlive (attrs);
		}
	}

	/// <summary>
	/// Adds defStyleAttr, a plain int copied into the third JNI argument slot; the rest matches the
	/// two-argument constructor.
	/// </summary>
	[Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;I)V", "")]
	public unsafe ChipGroup (global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs, int defStyleAttr) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		const string __id = "(Landroid/content/Context;Landroid/util/AttributeSet;I)V";

		if (Handle != IntPtr.Zero)
			return;

		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			__args [1] = new JniArgumentValue (attrs == null ? IntPtr.Zero : ((global::Java.Lang.Object) (object) attrs).Handle);
			__args [2] = new JniArgumentValue (defStyleAttr);
			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
		} finally {
			global::System.GC.KeepAlive (context);
			global::System.GC.KeepAlive (attrs);
		}
	}

	/// <summary>
	/// Connector named in the Register attribute of the CheckedChipId getter: the runtime asks it
	/// for the delegate Java's getCheckedChipId calls when a managed subclass overrides the
	/// property. The delegate is built once, and later calls return the cached cb_getCheckedChipId.
	/// </summary>
	static Delegate? GetGetCheckedChipIdHandler ()
	{
		if (cb_getCheckedChipId == null)
			cb_getCheckedChipId = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetCheckedChipId);
		return cb_getCheckedChipId;
	}

	/// <summary>
	/// Entry point from Java: native__this is mapped to its managed peer without taking over the
	/// reference, and the virtual CheckedChipId is read, so a subclass override supplies the value.
	/// The ! asserts that the lookup returns an object.
	/// </summary>
	static int n_GetCheckedChipId (IntPtr jnienv, IntPtr native__this)
	{
		return Java.Lang.Object.GetObject<global::Google.Android.Material.Chip.ChipGroup> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.CheckedChipId;
	}

	/// <summary>
	/// Reads the value from the Java object on each access; nothing is cached on the managed side.
	/// </summary>
	public virtual unsafe int CheckedChipId {
		[Register ("getCheckedChipId", "()I", "GetGetCheckedChipIdHandler")]
		get {
			return _members.InstanceMethods.InvokeVirtualInt32Method ("getCheckedChipId.()I", this, null);
		}
	}

#pragma warning disable 0169
	static Delegate GetGetCheckedChipIdsHandler ()
	{
		if (cb_getCheckedChipIds == null)
			cb_getCheckedChipIds = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCheckedChipIds);
		return cb_getCheckedChipIds;
	}

	/// <summary>
	/// Hands the override's managed list to Java by building a local JNI reference from it; a local
	/// reference returned from a native method is handled by the JVM, so it is not deleted here.
	/// </summary>
	static IntPtr n_GetCheckedChipIds (IntPtr jnienv, IntPtr native__this)
	{
		return global::Android.Runtime.JavaList<global::Java.Lang.Integer>.ToLocalJniHandle (Java.Lang.Object.GetObject<global::Google.Android.Material.Chip.ChipGroup> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.CheckedChipIds);
	}

#pragma warning restore 0169

	public virtual unsafe global::System.Collections.Generic.IList<global::Java.Lang.Integer> CheckedChipIds {
		[Register ("getCheckedChipIds", "()Ljava/util/List;", "GetGetCheckedChipIdsHandler")]
		get {
			// The Java call returns a local reference to a java.util.List.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getCheckedChipIds.()Ljava/util/List;", this, null);
			// TransferLocalRef gives that reference to JavaList, so it must not be deleted here;
			// every read of the property makes another Java call.
			return global::Android.Runtime.JavaList<global::Java.Lang.Integer>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	/// <summary>
	/// The connectors and stubs for ChipSpacingHorizontal follow the CheckedChipId pattern; the
	/// setter stub passes Java's int straight into the managed setter, so a subclass override of
	/// the setter also runs when Java sets the value.
	/// </summary>
	static Delegate GetGetChipSpacingHorizontalHandler ()
	{
		if (cb_getChipSpacingHorizontal == null)
			cb_getChipSpacingHorizontal = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetChipSpacingHorizontal);
		return cb_getChipSpacingHorizontal;
	}

	static int n_GetChipSpacingHorizontal (IntPtr jnienv, IntPtr native__this)
	{
		return Java.Lang.Object.GetObject<global::Google.Android.Material.Chip.ChipGroup> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.ChipSpacingHorizontal;
	}

	static Delegate GetSetChipSpacingHorizontal_IHandler ()
	{
		if (cb_setChipSpacingHorizontal_I == null)
			cb_setChipSpacingHorizontal_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetChipSpacingHorizontal_I);
		return cb_setChipSpacingHorizontal_I;
	}

	static void n_SetChipSpacingHorizontal_I (IntPtr jnienv, IntPtr native__this, int chipSpacingHorizontal)
	{
		Java.Lang.Object.GetObject<global::Google.Android.Material.Chip.ChipGroup> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.ChipSpacingHorizontal = chipSpacingHorizontal;
	}

	/// <summary>
	/// Spacing is an int passed to and from Java unchanged; nothing here checks its range or unit,
	/// so those rules belong to the Java methods.
	/// </summary>
	public virtual unsafe int ChipSpacingHorizontal {
		[Register ("getChipSpacingHorizontal", "()I", "GetGetChipSpacingHorizontalHandler")]
		get {
			return _members.InstanceMethods.InvokeVirtualInt32Method ("getChipSpacingHorizontal.()I", this, null);
		}
		[Register ("setChipSpacingHorizontal", "(I)V", "GetSetChipSpacingHorizontal_IHandler")]
		set {
			// The setter writes value into a one-slot stack array and calls
			// setChipSpacingHorizontal(int); reading the property afterwards asks Java again
			// rather than returning the stored value.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (value);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("setChipSpacingHorizontal.(I)V", this, __args);
		}
	}

	/// <summary>
	/// Vertical spacing uses the same getter, setter and stub wiring as horizontal, under the
	/// getChipSpacingVertical and setChipSpacingVertical names.
	/// </summary>
	static Delegate GetGetChipSpacingVerticalHandler ()
	{
		if (cb_getChipSpacingVertical == null)
			cb_getChipSpacingVertical = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetChipSpacingVertical);
		return cb_getChipSpacingVertical;
	}

	static int n_GetChipSpacingVertical (IntPtr jnienv, IntPtr native__this)
	{
		return Java.Lang.Object.GetObject<global::Google.Android.Material.Chip.ChipGroup> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.ChipSpacingVertical;
	}

	static Delegate GetSetChipSpacingVertical_IHandler ()
	{
		if (cb_setChipSpacingVertical_I == null)
			cb_setChipSpacingVertical_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetChipSpacingVertical_I);
		return cb_setChipSpacingVertical_I;
	}

	static void n_SetChipSpacingVertical_I (IntPtr jnienv, IntPtr native__this, int chipSpacingVertical)
	{
		Java.Lang.Object.GetObject<global::Google.Android.Material.Chip.ChipGroup> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.ChipSpacingVertical = chipSpacingVertical;
	}

	/// <summary>
	/// Like ChipSpacingHorizontal, each get and set is its own Java call with no managed copy of
	/// the value.
	/// </summary>
	public virtual unsafe int ChipSpacingVertical {
		[Register ("getChipSpacingVertical", "()I", "GetGetChipSpacingVerticalHandler")]
		get {
			return _members.InstanceMethods.InvokeVirtualInt32Method ("getChipSpacingVertical.()I", this, null);
		}
		[Register ("setChipSpacingVertical", "(I)V", "GetSetChipSpacingVertical_IHandler")]
		set {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (value);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("setChipSpacingVertical.(I)V", this, __args);
		}
	}

	/// <summary>
	/// Z in the delegate type and the JNI signature marks a Java boolean, which the stub hands over
	/// as a C# bool.
	/// </summary>
	static Delegate GetIsSelectionRequiredHandler ()
	{
		if (cb_isSelectionRequired == null)
			cb_isSelectionRequired = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsSelectionRequired);
		return cb_isSelectionRequired;
	}

	static bool n_IsSelectionRequired (IntPtr jnienv, IntPtr native__this)
	{
		return Java.Lang.Object.GetObject<global::Google.Android.Material.Chip.ChipGroup> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.SelectionRequired;
	}

	static Delegate GetSetSelectionRequired_ZHandler ()
	{
		if (cb_setSelectionRequired_Z == null)
			cb_setSelectionRequired_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetSelectionRequired_Z);
		return cb_setSelectionRequired_Z;
	}

	static void n_SetSelectionRequired_Z (IntPtr jnienv, IntPtr native__this, bool selectionRequired)
	{
		Java.Lang.Object.GetObject<global::Google.Android.Material.Chip.ChipGroup> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.SelectionRequired = selectionRequired;
	}

	/// <summary>
	/// SelectionRequired reads isSelectionRequired and writes setSelectionRequired(boolean), each
	/// as a separate Java call.
	/// </summary>
	public virtual unsafe bool SelectionRequired {
		[Register ("isSelectionRequired", "()Z", "GetIsSelectionRequiredHandler")]
		get {
			return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isSelectionRequired.()Z", this, null);
		}
		[Register ("setSelectionRequired", "(Z)V", "GetSetSelectionRequired_ZHandler")]
		set {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (value);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("setSelectionRequired.(Z)V", this, __args);
		}
	}

	static Delegate GetIsSingleSelectionHandler ()
	{
		if (cb_isSingleSelection == null)
			cb_isSingleSelection = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsSingleSelection);
		return cb_isSingleSelection;
	}

	static bool n_IsSingleSelection (IntPtr jnienv, IntPtr native__this)
	{
		return Java.Lang.Object.GetObject<global::Google.Android.Material.Chip.ChipGroup> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.SingleSelection;
	}

	static Delegate GetSetSingleSelection_ZHandler ()
	{
		if (cb_setSingleSelection_Z == null)
			cb_setSingleSelection_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetSingleSelection_Z);
		return cb_setSingleSelection_Z;
	}

	static void n_SetSingleSelection_Z (IntPtr jnienv, IntPtr native__this, bool singleSelection)
	{
		Java.Lang.Object.GetObject<global::Google.Android.Material.Chip.ChipGroup> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.SingleSelection = singleSelection;
	}

	/// <summary>
	/// SingleSelection uses the setSingleSelection(boolean) overload with signature (Z)V;
	/// SetSingleSelection(int) calls the (I)V overload of the same Java name, and the two are told
	/// apart only by that signature string.
	/// </summary>
	public virtual unsafe bool SingleSelection {
		[Register ("isSingleSelection", "()Z", "GetIsSingleSelectionHandler")]
		get {
			return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isSingleSelection.()Z", this, null);
		}
		[Register ("setSingleSelection", "(Z)V", "GetSetSingleSelection_ZHandler")]
		set {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (value);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("setSingleSelection.(Z)V", this, __args);
		}
	}

	/// <summary>
	/// When Java calls check on a managed subclass, this connector's stub runs the virtual Check,
	/// so an override sees the id.
	/// </summary>
	static Delegate GetCheck_IHandler ()
	{
		if (cb_check_I == null)
			cb_check_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_Check_I);
		return cb_check_I;
	}

	static void n_Check_I (IntPtr jnienv, IntPtr native__this, int id)
	{
		Java.Lang.Object.GetObject<global::Google.Android.Material.Chip.ChipGroup> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Check (id);
	}

	/// <summary>
	/// Passes id to Java check(int) as is; no check of the id happens on the managed side.
	/// </summary>
	[Register ("check", "(I)V", "GetCheck_IHandler")]
	public virtual unsafe void Check (int id)
	{
		JniArgumentValue* __args = stackalloc JniArgumentValue [1];
		__args [0] = new JniArgumentValue (id);
		_members.InstanceMethods.InvokeVirtualVoidMethod ("check.(I)V", this, __args);
	}

	static Delegate GetClearCheckHandler ()
	{
		if (cb_clearCheck == null)
			cb_clearCheck = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_ClearCheck);
		return cb_clearCheck;
	}

	static void n_ClearCheck (IntPtr jnienv, IntPtr native__this)
	{
		Java.Lang.Object.GetObject<global::Google.Android.Material.Chip.ChipGroup> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.ClearCheck ();
	}

	/// <summary>
	/// Takes no arguments, so null is passed where the argument array would go.
	/// </summary>
	[Register ("clearCheck", "()V", "GetClearCheckHandler")]
	public virtual unsafe void ClearCheck ()
	{
		_members.InstanceMethods.InvokeVirtualVoidMethod ("clearCheck.()V", this, null);
	}

	/// <summary>
	/// SetChipSpacing sends one int to Java setChipSpacing through the same stub and stack-array
	/// pattern as the spacing setters.
	/// </summary>
	static Delegate GetSetChipSpacing_IHandler ()
	{
		if (cb_setChipSpacing_I == null)
			cb_setChipSpacing_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetChipSpacing_I);
		return cb_setChipSpacing_I;
	}

	static void n_SetChipSpacing_I (IntPtr jnienv, IntPtr native__this, int chipSpacing)
	{
		Java.Lang.Object.GetObject<global::Google.Android.Material.Chip.ChipGroup> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.SetChipSpacing (chipSpacing);
	}

	[Register ("setChipSpacing", "(I)V", "GetSetChipSpacing_IHandler")]
	public virtual unsafe void SetChipSpacing (int chipSpacing)
	{
		JniArgumentValue* __args = stackalloc JniArgumentValue [1];
		__args [0] = new JniArgumentValue (chipSpacing);
		_members.InstanceMethods.InvokeVirtualVoidMethod ("setChipSpacing.(I)V", this, __args);
	}

	/// <summary>
	/// The three *Resource setters (horizontal, both directions, vertical) each pass their int id
	/// unchanged to the Java method of the same name; nothing here resolves the id.
	/// </summary>
	static Delegate GetSetChipSpacingHorizontalResource_IHandler ()
	{
		if (cb_setChipSpacingHorizontalResource_I == null)
			cb_setChipSpacingHorizontalResource_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetChipSpacingHorizontalResource_I);
		return cb_setChipSpacingHorizontalResource_I;
	}

	static void n_SetChipSpacingHorizontalResource_I (IntPtr jnienv, IntPtr native__this, int id)
	{
		Java.Lang.Object.GetObject<global::Google.Android.Material.Chip.ChipGroup> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.SetChipSpacingHorizontalResource (id);
	}

	[Register ("setChipSpacingHorizontalResource", "(I)V", "GetSetChipSpacingHorizontalResource_IHandler")]
	public virtual unsafe void SetChipSpacingHorizontalResource (int id)
	{
		JniArgumentValue* __args = stackalloc JniArgumentValue [1];
		__args [0] = new JniArgumentValue (id);
		_members.InstanceMethods.InvokeVirtualVoidMethod ("setChipSpacingHorizontalResource.(I)V", this, __args);
	}

	static Delegate GetSetChipSpacingResource_IHandler ()
	{
		if (cb_setChipSpacingResource_I == null)
			cb_setChipSpacingResource_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetChipSpacingResource_I);
		return cb_setChipSpacingResource_I;
	}

	static void n_SetChipSpacingResource_I (IntPtr jnienv, IntPtr native__this, int id)
	{
		Java.Lang.Object.GetObject<global::Google.Android.Material.Chip.ChipGroup> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.SetChipSpacingResource (id);
	}

	[Register ("setChipSpacingResource", "(I)V", "GetSetChipSpacingResource_IHandler")]
	public virtual unsafe void SetChipSpacingResource (int id)
	{
		JniArgumentValue* __args = stackalloc JniArgumentValue [1];
		__args [0] = new JniArgumentValue (id);
		_members.InstanceMethods.InvokeVirtualVoidMethod ("setChipSpacingResource.(I)V", this, __args);
	}

	static Delegate GetSetChipSpacingVerticalResource_IHandler ()
	{
		if (cb_setChipSpacingVerticalResource_I == null)
			cb_setChipSpacingVerticalResource_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetChipSpacingVerticalResource_I);
		return cb_setChipSpacingVerticalResource_I;
	}

	static void n_SetChipSpacingVerticalResource_I (IntPtr jnienv, IntPtr native__this, int id)
	{
		Java.Lang.Object.GetObject<global::Google.Android.Material.Chip.ChipGroup> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.SetChipSpacingVerticalResource (id);
	}

	[Register ("setChipSpacingVerticalResource", "(I)V", "GetSetChipSpacingVerticalResource_IHandler")]
	public virtual unsafe void SetChipSpacingVerticalResource (int id)
	{
		JniArgumentValue* __args = stackalloc JniArgumentValue [1];
		__args [0] = new JniArgumentValue (id);
		_members.InstanceMethods.InvokeVirtualVoidMethod ("setChipSpacingVerticalResource.(I)V", this, __args);
	}

	/// <summary>
	/// The stub maps both the ChipGroup and the Drawable handles to managed objects, borrowing both
	/// references, then calls the virtual setter so an override receives the divider as a Drawable.
	/// </summary>
	static Delegate GetSetDividerDrawableHorizontal_Landroid_graphics_drawable_Drawable_Handler ()
	{
		if (cb_setDividerDrawableHorizontal_Landroid_graphics_drawable_Drawable_ == null)
			cb_setDividerDrawableHorizontal_Landroid_graphics_drawable_Drawable_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetDividerDrawableHorizontal_Landroid_graphics_drawable_Drawable_);
		return cb_setDividerDrawableHorizontal_Landroid_graphics_drawable_Drawable_;
	}

	static void n_SetDividerDrawableHorizontal_Landroid_graphics_drawable_Drawable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_divider)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Google.Android.Material.Chip.ChipGroup> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		var divider = global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (native_divider, JniHandleOwnership.DoNotTransfer);
		__this.SetDividerDrawableHorizontal (divider);
	}

	[Register ("setDividerDrawableHorizontal", "(Landroid/graphics/drawable/Drawable;)V", "GetSetDividerDrawableHorizontal_Landroid_graphics_drawable_Drawable_Handler")]
	public virtual unsafe void SetDividerDrawableHorizontal (global::Android.Graphics.Drawables.Drawable divider)
	{
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null divider is sent as a null Java reference.
			__args [0] = new JniArgumentValue (divider == null ? IntPtr.Zero : ((global::Java.Lang.Object) divider).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("setDividerDrawableHorizontal.(Landroid/graphics/drawable/Drawable;)V", this, __args);
		} finally {
			// divider stays reachable until the Java call that used its handle returns.
			global::System.GC.KeepAlive (divider);
		}
	}

	/// <summary>
	/// Same wiring as the horizontal divider setter, for setDividerDrawableVertical.
	/// </summary>
	static Delegate GetSetDividerDrawableVertical_Landroid_graphics_drawable_Drawable_Handler ()
	{
		if (cb_setDividerDrawableVertical_Landroid_graphics_drawable_Drawable_ == null)
			cb_setDividerDrawableVertical_Landroid_graphics_drawable_Drawable_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetDividerDrawableVertical_Landroid_graphics_drawable_Drawable_);
		return cb_setDividerDrawableVertical_Landroid_graphics_drawable_Drawable_;
	}

	static void n_SetDividerDrawableVertical_Landroid_graphics_drawable_Drawable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_divider)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Google.Android.Material.Chip.ChipGroup> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		var divider = global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (native_divider, JniHandleOwnership.DoNotTransfer);
		__this.SetDividerDrawableVertical (divider);
	}

	[Register ("setDividerDrawableVertical", "(Landroid/graphics/drawable/Drawable;)V", "GetSetDividerDrawableVertical_Landroid_graphics_drawable_Drawable_Handler")]
	public virtual unsafe void SetDividerDrawableVertical (global::Android.Graphics.Drawables.Drawable divider)
	{
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (divider == null ? IntPtr.Zero : ((global::Java.Lang.Object) divider).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("setDividerDrawableVertical.(Landroid/graphics/drawable/Drawable;)V", this, __args);
		} finally {
			global::System.GC.KeepAlive (divider);
		}
	}

	/// <summary>
	/// flexWrap is forwarded as an int; which values are accepted is decided by the Java method,
	/// since nothing here checks it.
	/// </summary>
	static Delegate GetSetFlexWrap_IHandler ()
	{
		if (cb_setFlexWrap_I == null)
			cb_setFlexWrap_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetFlexWrap_I);
		return cb_setFlexWrap_I;
	}

	static void n_SetFlexWrap_I (IntPtr jnienv, IntPtr native__this, int flexWrap)
	{
		Java.Lang.Object.GetObject<global::Google.Android.Material.Chip.ChipGroup> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.SetFlexWrap (flexWrap);
	}

	[Register ("setFlexWrap", "(I)V", "GetSetFlexWrap_IHandler")]
	public virtual unsafe void SetFlexWrap (int flexWrap)
	{
		JniArgumentValue* __args = stackalloc JniArgumentValue [1];
		__args [0] = new JniArgumentValue (flexWrap);
		_members.InstanceMethods.InvokeVirtualVoidMethod ("setFlexWrap.(I)V", this, __args);
	}

	static Delegate GetSetOnCheckedChangeListener_Lcom_google_android_material_chip_ChipGroup_OnCheckedChangeListener_Handler ()
	{
		if (cb_setOnCheckedChangeListener_Lcom_google_android_material_chip_ChipGroup_OnCheckedChangeListener_ == null)
			cb_setOnCheckedChangeListener_Lcom_google_android_material_chip_ChipGroup_OnCheckedChangeListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetOnCheckedChangeListener_Lcom_google_android_material_chip_ChipGroup_OnCheckedChangeListener_);
		return cb_setOnCheckedChangeListener_Lcom_google_android_material_chip_ChipGroup_OnCheckedChangeListener_;
	}

	/// <summary>
	/// Java calling setOnCheckedChangeListener on a subclass instance lands here; the listener
	/// handle becomes an IOnCheckedChangeListener, an Invoker when the listener exists only in
	/// Java.
	/// </summary>
	static void n_SetOnCheckedChangeListener_Lcom_google_android_material_chip_ChipGroup_OnCheckedChangeListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Google.Android.Material.Chip.ChipGroup> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		var listener = global::Java.Lang.Object.GetObject<global::Google.Android.Material.Chip.ChipGroup.IOnCheckedChangeListener> (native_listener, JniHandleOwnership.DoNotTransfer);
		__this.SetOnCheckedChangeListener (listener);
	}

	/// <summary>
	/// The listener is cast to Java.Lang.Object for its Handle, so it must be one (an Implementor
	/// or another Java-backed type) or the cast throws; null clears the Java listener, which the
	/// CheckedChange remove accessor relies on.
	/// </summary>
	[Register ("setOnCheckedChangeListener", "(Lcom/google/android/material/chip/ChipGroup$OnCheckedChangeListener;)V", "GetSetOnCheckedChangeListener_Lcom_google_android_material_chip_ChipGroup_OnCheckedChangeListener_Handler")]
	public virtual unsafe void SetOnCheckedChangeListener (global::Google.Android.Material.Chip.ChipGroup.IOnCheckedChangeListener listener)
	{
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (listener == null ? IntPtr.Zero : ((global::Java.Lang.Object) (object) listener).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("setOnCheckedChangeListener.(Lcom/google/android/material/chip/ChipGroup$OnCheckedChangeListener;)V", this, __args);
		} finally {
			global::System.GC.KeepAlive (listener);
		}
	}

	static Delegate GetSetOnCheckedStateChangeListener_Lcom_google_android_material_chip_ChipGroup_OnCheckedStateChangeListener_Handler ()
	{
		if (cb_setOnCheckedStateChangeListener_Lcom_google_android_material_chip_ChipGroup_OnCheckedStateChangeListener_ == null)
			cb_setOnCheckedStateChangeListener_Lcom_google_android_material_chip_ChipGroup_OnCheckedStateChangeListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetOnCheckedStateChangeListener_Lcom_google_android_material_chip_ChipGroup_OnCheckedStateChangeListener_);
		return cb_setOnCheckedStateChangeListener_Lcom_google_android_material_chip_ChipGroup_OnCheckedStateChangeListener_;
	}

	/// <summary>
	/// Same as the CheckedChange stub, producing an IOnCheckedStateChangeListener from the listener
	/// handle.
	/// </summary>
	static void n_SetOnCheckedStateChangeListener_Lcom_google_android_material_chip_ChipGroup_OnCheckedStateChangeListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Google.Android.Material.Chip.ChipGroup> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		var listener = global::Java.Lang.Object.GetObject<global::Google.Android.Material.Chip.ChipGroup.IOnCheckedStateChangeListener> (native_listener, JniHandleOwnership.DoNotTransfer);
		__this.SetOnCheckedStateChangeListener (listener);
	}

	/// <summary>
	/// Sends the state-change listener to Java, null meaning none; the listener stays reachable
	/// until the call returns.
	/// </summary>
	[Register ("setOnCheckedStateChangeListener", "(Lcom/google/android/material/chip/ChipGroup$OnCheckedStateChangeListener;)V", "GetSetOnCheckedStateChangeListener_Lcom_google_android_material_chip_ChipGroup_OnCheckedStateChangeListener_Handler")]
	public virtual unsafe void SetOnCheckedStateChangeListener (global::Google.Android.Material.Chip.ChipGroup.IOnCheckedStateChangeListener listener)
	{
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (listener == null ? IntPtr.Zero : ((global::Java.Lang.Object) (object) listener).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("setOnCheckedStateChangeListener.(Lcom/google/android/material/chip/ChipGroup$OnCheckedStateChangeListener;)V", this, __args);
		} finally {
			global::System.GC.KeepAlive (listener);
		}
	}

	/// <summary>
	/// dividerMode is forwarded unchanged as the int argument of setShowDividerHorizontal.
	/// </summary>
	static Delegate GetSetShowDividerHorizontal_IHandler ()
	{
		if (cb_setShowDividerHorizontal_I == null)
			cb_setShowDividerHorizontal_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetShowDividerHorizontal_I);
		return cb_setShowDividerHorizontal_I;
	}

	static void n_SetShowDividerHorizontal_I (IntPtr jnienv, IntPtr native__this, int dividerMode)
	{
		Java.Lang.Object.GetObject<global::Google.Android.Material.Chip.ChipGroup> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.SetShowDividerHorizontal (dividerMode);
	}

	[Register ("setShowDividerHorizontal", "(I)V", "GetSetShowDividerHorizontal_IHandler")]
	public virtual unsafe void SetShowDividerHorizontal (int dividerMode)
	{
		JniArgumentValue* __args = stackalloc JniArgumentValue [1];
		__args [0] = new JniArgumentValue (dividerMode);
		_members.InstanceMethods.InvokeVirtualVoidMethod ("setShowDividerHorizontal.(I)V", this, __args);
	}

	/// <summary>
	/// Same int forwarding as the horizontal version, for setShowDividerVertical.
	/// </summary>
	static Delegate GetSetShowDividerVertical_IHandler ()
	{
		if (cb_setShowDividerVertical_I == null)
			cb_setShowDividerVertical_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetShowDividerVertical_I);
		return cb_setShowDividerVertical_I;
	}

	static void n_SetShowDividerVertical_I (IntPtr jnienv, IntPtr native__this, int dividerMode)
	{
		Java.Lang.Object.GetObject<global::Google.Android.Material.Chip.ChipGroup> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.SetShowDividerVertical (dividerMode);
	}

	[Register ("setShowDividerVertical", "(I)V", "GetSetShowDividerVertical_IHandler")]
	public virtual unsafe void SetShowDividerVertical (int dividerMode)
	{
		JniArgumentValue* __args = stackalloc JniArgumentValue [1];
		__args [0] = new JniArgumentValue (dividerMode);
		_members.InstanceMethods.InvokeVirtualVoidMethod ("setShowDividerVertical.(I)V", this, __args);
	}

	static Delegate GetSetSingleLine_IHandler ()
	{
		if (cb_setSingleLine_I == null)
			cb_setSingleLine_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetSingleLine_I);
		return cb_setSingleLine_I;
	}

	static void n_SetSingleLine_I (IntPtr jnienv, IntPtr native__this, int id)
	{
		Java.Lang.Object.GetObject<global::Google.Android.Material.Chip.ChipGroup> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.SetSingleLine (id);
	}

	/// <summary>
	/// The parameter named id is sent as the int argument of Java setSingleLine(int).
	/// </summary>
	[Register ("setSingleLine", "(I)V", "GetSetSingleLine_IHandler")]
	public virtual unsafe void SetSingleLine (int id)
	{
		JniArgumentValue* __args = stackalloc JniArgumentValue [1];
		__args [0] = new JniArgumentValue (id);
		_members.InstanceMethods.InvokeVirtualVoidMethod ("setSingleLine.(I)V", this, __args);
	}

	static Delegate GetSetSingleSelection_IHandler ()
	{
		if (cb_setSingleSelection_I == null)
			cb_setSingleSelection_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetSingleSelection_I);
		return cb_setSingleSelection_I;
	}

	static void n_SetSingleSelection_I (IntPtr jnienv, IntPtr native__this, int id)
	{
		Java.Lang.Object.GetObject<global::Google.Android.Material.Chip.ChipGroup> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.SetSingleSelection (id);
	}

	/// <summary>
	/// This is the (I)V overload of setSingleSelection; the int goes to Java as is and is not
	/// turned into a bool here.
	/// </summary>
	[Register ("setSingleSelection", "(I)V", "GetSetSingleSelection_IHandler")]
	public virtual unsafe void SetSingleSelection (int id)
	{
		JniArgumentValue* __args = stackalloc JniArgumentValue [1];
		__args [0] = new JniArgumentValue (id);
		_members.InstanceMethods.InvokeVirtualVoidMethod ("setSingleSelection.(I)V", this, __args);
	}

	/// <summary>
	/// Weak reference to the Implementor behind the CheckedChange event; EventHelper reads and
	/// replaces it through ref, and being weak it does not keep the Implementor alive from this
	/// side.
	/// </summary>
	WeakReference? weak_implementor_SetOnCheckedChangeListener;
	/// <summary>
	/// Wraps a Java object that implements ChipGroup.OnCheckedChangeListener so managed code can
	/// call it through IOnCheckedChangeListener; DoNotGenerateAcw stops a Java wrapper class from
	/// being made, since the Java interface already exists.
	/// </summary>
	[global::Android.Runtime.Register ("com/google/android/material/chip/ChipGroup$OnCheckedChangeListener", DoNotGenerateAcw=true)]
	internal class IOnCheckedChangeListenerInvoker : Java.Lang.Object, IOnCheckedChangeListener {

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/android/material/chip/ChipGroup$OnCheckedChangeListener", typeof (IOnCheckedChangeListenerInvoker));

		/// <summary>
		/// Class reference of the Java interface itself, used by Validate to test handles.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Unlike ChipGroup's, this reports the wrapped object's own runtime class, taken from
		/// class_ref.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference to the runtime class of the wrapped object, not of the interface; it is
		/// set in the constructor, used for method lookup, and released in Dispose.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Returns the managed object for the handle, or a wrapper for it, typed as the interface.
		/// </summary>
		public static IOnCheckedChangeListener? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return Java.Lang.Object.GetObject<IOnCheckedChangeListener> (handle, transfer);
		}

		/// <summary>
		/// Runs inside the base-constructor call, before the handle is stored: a handle whose
		/// object does not implement the listener throws InvalidCastException naming its actual
		/// Java class, so no half-built wrapper exists.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (String.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
				                                               JNIEnv.GetClassNameFromInstance (handle), "com.google.android.material.chip.ChipGroup.OnCheckedChangeListener"));
			return handle;
		}

		/// <summary>
		/// Deletes the global class reference once; zeroing class_ref means a second Dispose finds
		/// IntPtr.Zero and skips the delete, and the base call then handles the object reference.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// GetObjectClass yields a local reference valid only in the current JNI frame, so it is
		/// promoted to a global reference for class_ref and the local one is freed at once.
		/// </summary>
		public IOnCheckedChangeListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Delegate cache for Java calls into a managed listener's onCheckedChanged.
		/// </summary>
		static Delegate? cb_onCheckedChanged_Lcom_google_android_material_chip_ChipGroup_I;
#pragma warning disable 0169
		static Delegate GetOnCheckedChanged_Lcom_google_android_material_chip_ChipGroup_IHandler ()
		{
			if (cb_onCheckedChanged_Lcom_google_android_material_chip_ChipGroup_I == null)
				cb_onCheckedChanged_Lcom_google_android_material_chip_ChipGroup_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_OnCheckedChanged_Lcom_google_android_material_chip_ChipGroup_I);
			return cb_onCheckedChanged_Lcom_google_android_material_chip_ChipGroup_I;
		}

		/// <summary>
		/// Java calls onCheckedChanged on a managed listener through here: the listener and
		/// ChipGroup handles are borrowed and mapped to managed objects, and the int p1 is passed
		/// through unchanged.
		/// </summary>
		static void n_OnCheckedChanged_Lcom_google_android_material_chip_ChipGroup_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Google.Android.Material.Chip.ChipGroup.IOnCheckedChangeListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Google.Android.Material.Chip.ChipGroup> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.OnCheckedChanged (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for each Invoker instance, looked up from class_ref on the first call;
		/// IntPtr.Zero means it has not been looked up yet.
		/// </summary>
		IntPtr id_onCheckedChanged_Lcom_google_android_material_chip_ChipGroup_I;
		public unsafe void OnCheckedChanged (global::Google.Android.Material.Chip.ChipGroup p0, int p1)
		{
			if (id_onCheckedChanged_Lcom_google_android_material_chip_ChipGroup_I == IntPtr.Zero)
				id_onCheckedChanged_Lcom_google_android_material_chip_ChipGroup_I = JNIEnv.GetMethodID (class_ref, "onCheckedChanged", "(Lcom/google/android/material/chip/ChipGroup;I)V");
			// Two JValue slots hold the ChipGroup handle (zero for null) and p1 as an int;
			// CallVoidMethod then invokes the Java listener's method on Handle.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((Java.Lang.Object) p0).Handle);
			__args [1] = new JValue (p1);
			JNIEnv.CallVoidMethod (Handle, id_onCheckedChanged_Lcom_google_android_material_chip_ChipGroup_I, __args);
		}

	}

	/// <summary>
	/// Carries the ChipGroup and the int from a Java onCheckedChanged call to CheckedChange
	/// handlers; the constructor stores them as given.
	/// </summary>
	public class CheckedChangeEventArgs : EventArgs {

		public CheckedChangeEventArgs (global::Google.Android.Material.Chip.ChipGroup p0, int p1)
		{
			this.p0 = p0;
			this.p1 = p1;
		}
		global::Google.Android.Material.Chip.ChipGroup p0;

		int p1;
	}

	/// <summary>
	/// Managed listener with its own registered Java class, so it can be passed to Java
	/// setOnCheckedChangeListener and receive Java's calls in OnCheckedChanged.
	/// </summary>
	[global::Android.Runtime.Register ("mono/com/google/android/material/chip/ChipGroup_OnCheckedChangeListenerImplementor")]
	internal sealed class IOnCheckedChangeListenerImplementor : Java.Lang.Object, IOnCheckedChangeListener {

		object sender;

		/// <summary>
		/// The Java object is made first with its no-argument constructor and its local reference
		/// is taken over by the base constructor; FinishCreateInstance then completes it on that
		/// handle, and only after that is sender stored.
		/// </summary>
		public IOnCheckedChangeListenerImplementor (object sender) :
			base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/google/android/material/chip/ChipGroup_OnCheckedChangeListenerImplementor", "()V"),
				JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}

		/// <summary>
		/// Multicast list of handlers for the event; null means none are attached, which __IsEmpty
		/// reports.
		/// </summary>
		public EventHandler<CheckedChangeEventArgs>? Handler;
		public void OnCheckedChanged (global::Google.Android.Material.Chip.ChipGroup p0, int p1)
		{
			// Reading Handler into __h once means a handler removed between the null check and the
			// call cannot lead to calling null; with no handlers the Java callback does nothing.
			EventHandler<CheckedChangeEventArgs>? __h = Handler;
			if (__h != null)
				__h (sender, new CheckedChangeEventArgs (p0, p1));
		}

		/// <summary>
		/// Tells RemoveEventHandler when the last handler is gone: after adding A and B and then
		/// removing both, Handler is null, this returns true, and the Java listener is cleared.
		/// </summary>
		internal static bool __IsEmpty (IOnCheckedChangeListenerImplementor value)
		{
			return value.Handler == null;
		}
	}

	/// <summary>
	/// Weak reference to the Implementor behind CheckedStateChange, handled by EventHelper in the
	/// same way as the CheckedChange one.
	/// </summary>
	WeakReference? weak_implementor_SetOnCheckedStateChangeListener;
	/// <summary>
	/// Invoker for a Java OnCheckedStateChangeListener; it mirrors the other Invoker except that
	/// the second argument is a java.util.List of Integer.
	/// </summary>
	[global::Android.Runtime.Register ("com/google/android/material/chip/ChipGroup$OnCheckedStateChangeListener", DoNotGenerateAcw=true)]
	internal class IOnCheckedStateChangeListenerInvoker : Java.Lang.Object, IOnCheckedStateChangeListener {

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/android/material/chip/ChipGroup$OnCheckedStateChangeListener", typeof (IOnCheckedStateChangeListenerInvoker));

		/// <summary>
		/// Class reference of the Java interface, used only to test handles in Validate.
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
		/// Global reference to the wrapped object's own class, kept from the constructor until
		/// Dispose.
		/// </summary>
		IntPtr class_ref;

		public static IOnCheckedStateChangeListener? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return Java.Lang.Object.GetObject<IOnCheckedStateChangeListener> (handle, transfer);
		}

		/// <summary>
		/// Rejects a handle that is not an OnCheckedStateChangeListener before the base constructor
		/// keeps it, throwing InvalidCastException with the real class name.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (String.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
				                                               JNIEnv.GetClassNameFromInstance (handle), "com.google.android.material.chip.ChipGroup.OnCheckedStateChangeListener"));
			return handle;
		}

		/// <summary>
		/// Releases the class reference once; the zeroed field makes a repeat call skip the delete.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// The class reference is made global because the local one from GetObjectClass would not
		/// outlive this call.
		/// </summary>
		public IOnCheckedStateChangeListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate? cb_onCheckedChanged_Lcom_google_android_material_chip_ChipGroup_Ljava_util_List_;
#pragma warning disable 0169
		static Delegate GetOnCheckedChanged_Lcom_google_android_material_chip_ChipGroup_Ljava_util_List_Handler ()
		{
			if (cb_onCheckedChanged_Lcom_google_android_material_chip_ChipGroup_Ljava_util_List_ == null)
				cb_onCheckedChanged_Lcom_google_android_material_chip_ChipGroup_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnCheckedChanged_Lcom_google_android_material_chip_ChipGroup_Ljava_util_List_);
			return cb_onCheckedChanged_Lcom_google_android_material_chip_ChipGroup_Ljava_util_List_;
		}

		/// <summary>
		/// From Java: both object handles are borrowed, and the list handle is turned into an IList
		/// of Integer by JavaList.FromJniHandle without taking over its reference.
		/// </summary>
		static void n_OnCheckedChanged_Lcom_google_android_material_chip_ChipGroup_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Google.Android.Material.Chip.ChipGroup.IOnCheckedStateChangeListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Google.Android.Material.Chip.ChipGroup> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			var p1 = global::Android.Runtime.JavaList<global::Java.Lang.Integer>.FromJniHandle (native_p1, JniHandleOwnership.DoNotTransfer)!;
			__this.OnCheckedChanged (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached for each instance; looked up against class_ref on the first call.
		/// </summary>
		IntPtr id_onCheckedChanged_Lcom_google_android_material_chip_ChipGroup_Ljava_util_List_;
		public unsafe void OnCheckedChanged (global::Google.Android.Material.Chip.ChipGroup p0, global::System.Collections.Generic.IList<global::Java.Lang.Integer> p1)
		{
			if (id_onCheckedChanged_Lcom_google_android_material_chip_ChipGroup_Ljava_util_List_ == IntPtr.Zero)
				id_onCheckedChanged_Lcom_google_android_material_chip_ChipGroup_Ljava_util_List_ = JNIEnv.GetMethodID (class_ref, "onCheckedChanged", "(Lcom/google/android/material/chip/ChipGroup;Ljava/util/List;)V");
			// The managed list becomes a new local JNI reference for this call only, and it is
			// deleted once CallVoidMethod returns, since this method created it.
			IntPtr native_p1 = global::Android.Runtime.JavaList<global::Java.Lang.Integer>.ToLocalJniHandle (p1);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((Java.Lang.Object) p0).Handle);
			__args [1] = new JValue (native_p1);
			JNIEnv.CallVoidMethod (Handle, id_onCheckedChanged_Lcom_google_android_material_chip_ChipGroup_Ljava_util_List_, __args);
			JNIEnv.DeleteLocalRef (native_p1);
		}

	}

	/// <summary>
	/// Carries the ChipGroup and the list of Integer from a state-change callback to
	/// CheckedStateChange handlers.
	/// </summary>
	public class CheckedStateChangeEventArgs : EventArgs {

		public CheckedStateChangeEventArgs (global::Google.Android.Material.Chip.ChipGroup p0, global::System.Collections.Generic.IList<global::Java.Lang.Integer> p1)
		{
			this.p0 = p0;
			this.p1 = p1;
		}
		global::Google.Android.Material.Chip.ChipGroup p0;

		global::System.Collections.Generic.IList<global::Java.Lang.Integer> p1;
	}

	/// <summary>
	/// Managed OnCheckedStateChangeListener with a registered Java class; its Java object is
	/// created in the constructor before sender is stored.
	/// </summary>
	[global::Android.Runtime.Register ("mono/com/google/android/material/chip/ChipGroup_OnCheckedStateChangeListenerImplementor")]
	internal sealed class IOnCheckedStateChangeListenerImplementor : Java.Lang.Object, IOnCheckedStateChangeListener {

		object sender;

		public IOnCheckedStateChangeListenerImplementor (object sender) :
			base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/google/android/material/chip/ChipGroup_OnCheckedStateChangeListenerImplementor", "()V"),
				JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}

		public EventHandler<CheckedStateChangeEventArgs>? Handler;
		public void OnCheckedChanged (global::Google.Android.Material.Chip.ChipGroup p0, global::System.Collections.Generic.IList<global::Java.Lang.Integer> p1)
		{
			// Copies Handler once before the null check, then raises the event with the stored
			// sender and a new args object for each call.
			EventHandler<CheckedStateChangeEventArgs>? __h = Handler;
			if (__h != null)
				__h (sender, new CheckedStateChangeEventArgs (p0, p1));
		}

		/// <summary>
		/// True once the last handler has been removed, which tells the remove accessor to clear
		/// the Java listener.
		/// </summary>
		internal static bool __IsEmpty (IOnCheckedStateChangeListenerImplementor value)
		{
			return value.Handler == null;
		}
	}

	/// <summary>
	/// Adding the first handler creates an Implementor through
	/// __CreateIOnCheckedChangeListenerImplementor, installs it in Java with
	/// SetOnCheckedChangeListener and keeps it in the weak field; later handlers are added to that
	/// same Implementor's Handler while it is still alive.
	/// </summary>
	public event EventHandler<CheckedChangeEventArgs> CheckedChange {
		add {
			global::Java.Interop.EventHelper.AddEventHandler<IOnCheckedChangeListener, IOnCheckedChangeListenerImplementor> (
					ref weak_implementor_SetOnCheckedChangeListener,
					__CreateIOnCheckedChangeListenerImplementor,
					SetOnCheckedChangeListener,
					__h => __h.Handler += value);
		}
		// Removes value from the Implementor; when __IsEmpty then returns true,
		// SetOnCheckedChangeListener(null!) clears the Java listener so Java stops calling back.
		remove {
			global::Java.Interop.EventHelper.RemoveEventHandler<IOnCheckedChangeListener, IOnCheckedChangeListenerImplementor> (
					ref weak_implementor_SetOnCheckedChangeListener,
					IOnCheckedChangeListenerImplementor.__IsEmpty,
					__v => SetOnCheckedChangeListener (null!),
					__h => __h.Handler -= value);
		}
	}

	/// <summary>
	/// The new Implementor gets this ChipGroup as sender, so every CheckedChange handler receives
	/// the group that raised it.
	/// </summary>
	IOnCheckedChangeListenerImplementor __CreateIOnCheckedChangeListenerImplementor ()
	{
		return new IOnCheckedChangeListenerImplementor (this);
	}

	/// <summary>
	/// Same wiring as CheckedChange, for the listener that reports a list of Integer through
	/// SetOnCheckedStateChangeListener.
	/// </summary>
	public event EventHandler<CheckedStateChangeEventArgs> CheckedStateChange {
		add {
			global::Java.Interop.EventHelper.AddEventHandler<IOnCheckedStateChangeListener, IOnCheckedStateChangeListenerImplementor> (
					ref weak_implementor_SetOnCheckedStateChangeListener,
					__CreateIOnCheckedStateChangeListenerImplementor,
					SetOnCheckedStateChangeListener,
					__h => __h.Handler += value);
		}
		// After the last handler is removed, the Java state-change listener is set to null.
		remove {
			global::Java.Interop.EventHelper.RemoveEventHandler<IOnCheckedStateChangeListener, IOnCheckedStateChangeListenerImplementor> (
					ref weak_implementor_SetOnCheckedStateChangeListener,
					IOnCheckedStateChangeListenerImplementor.__IsEmpty,
					__v => SetOnCheckedStateChangeListener (null!),
					__h => __h.Handler -= value);
		}
	}

	/// <summary>
	/// Passes this ChipGroup as the sender for CheckedStateChange handlers.
	/// </summary>
	IOnCheckedStateChangeListenerImplementor __CreateIOnCheckedStateChangeListenerImplementor ()
	{
		return new IOnCheckedStateChangeListenerImplementor (this);
	}
}
