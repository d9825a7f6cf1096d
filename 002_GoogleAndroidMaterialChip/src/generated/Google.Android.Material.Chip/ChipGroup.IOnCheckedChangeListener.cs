/*
 * Declares the managed form of the Java ChipGroup.OnCheckedChangeListener callback, whose single
 * method takes a ChipGroup and an int.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Google.Android.Material.Chip;

public partial class ChipGroup {

	[Register ("com/google/android/material/chip/ChipGroup$OnCheckedChangeListener", "", "Google.Android.Material.Chip.ChipGroup/IOnCheckedChangeListenerInvoker")]
	public interface IOnCheckedChangeListener : IJavaObject, IDisposable, IJavaPeerable {

		/// <summary>
		/// Register gives the Java method name, its JNI signature (a ChipGroup and an int,
		/// returning void) and the Invoker connector that lets Java reach a managed implementation.
		/// </summary>
		[Register ("onCheckedChanged", "(Lcom/google/android/material/chip/ChipGroup;I)V", "GetOnCheckedChanged_Lcom_google_android_material_chip_ChipGroup_IHandler:Google.Android.Material.Chip.ChipGroup/IOnCheckedChangeListenerInvoker, Xamarin.Google.Android.Material")]
		void OnCheckedChanged (global::Google.Android.Material.Chip.ChipGroup p0, int p1);
	}
}
