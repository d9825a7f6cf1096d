/*
 * Declares a portrait-only Android activity, shown through MvvmCross, that takes all of its
 * behaviour from the generic scan-search base, typed to the customer scan view model and
 * CustomerBioEntity results.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using Assistant.Data.Entities.Customers;
using Assistant.Droid.Views.Activities.Abstract;
using Assistant.ViewModel.TransportDocuments.Creating.Scan;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Assistant.Droid.Views.Activities.TransportDocuments.Creating.Scan;

/// <summary>
/// AdjustNothing keeps the window from resizing or panning when the soft keyboard opens.
/// </summary>
[Activity(
	ScreenOrientation = ScreenOrientation.Portrait,
	Theme = "@style/AppTheme",
	WindowSoftInputMode = SoftInput.AdjustNothing
	, MainLauncher = false)]
[MvxActivityPresentation]
public class CustomerCymelorScanActivity : BaseGenericSearchByScanActivity<CustomerCymelorSearchByScanViewModel, CustomerBioEntity>
{
}
