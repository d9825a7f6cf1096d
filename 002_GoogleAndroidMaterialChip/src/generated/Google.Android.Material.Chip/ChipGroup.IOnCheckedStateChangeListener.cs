/*
 * Declares the managed form of the Java ChipGroup.OnCheckedStateChangeListener callback, whose
 * single method takes a ChipGroup and a list of Integer.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Google.Android.Material.Chip;

public partial class ChipGroup {

	[Register ("com/google/android/material/chip/ChipGroup$OnCheckedStateChangeListener", "", "Google.Android.Material.Chip.ChipGroup/IOnCheckedStateChangeListenerInvoker")]
	public interface IOnCheckedStateChangeListener : IJavaObject, IDisposable, IJavaPeerable {

		/// <summary>
		/// The Java method takes a java.util.List, which appears here as
		/// IList&lt;Java.Lang.Integer&gt;; the Invoker connector named in Register converts between
		/// the two forms on each call.
		/// </summary>
		[Register ("onCheckedChanged", "(Lcom/google/android/material/chip/ChipGroup;Ljava/util/List;)V", "GetOnCheckedChanged_Lcom_google_android_material_chip_ChipGroup_Ljava_util_List_Handler:Google.Android.Material.Chip.ChipGroup/IOnCheckedStateChangeListenerInvoker, Xamarin.Google.Android.Material")]
		void OnCheckedChanged (global::Google.Android.Material.Chip.ChipGroup p0, global::System.Collections.Generic.IList<global::Java.Lang.Integer> p1);
	}
}
