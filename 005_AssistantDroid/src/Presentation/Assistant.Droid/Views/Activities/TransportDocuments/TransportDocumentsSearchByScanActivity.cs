/*
 * Declares the transport documents search-by-scan screen; its behavior comes from the generic
 * search-by-scan base activity, typed to its view model.
 */
using Android.App;
using Assistant.ViewModel.TransportDocuments.Search;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using WindowSoftInputMode = Android.Views.SoftInput;
using Assistant.Droid.Views.Activities.Abstract;

namespace Assistant.Droid.Views.Activities.TransportDocuments;

/// <summary>
/// AdjustNothing leaves the layout unchanged when the keyboard opens.
/// </summary>
[MvxActivityPresentation,
 Activity(Theme = "@style/AppTheme",
  ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait,
  WindowSoftInputMode = WindowSoftInputMode.AdjustNothing)]
public class TransportDocumentsSearchByScanActivity : BaseGenericSearchByScanActivity<TransportDocumentsSearchByScanViewModel>
{
    public TransportDocumentsSearchByScanActivity()
    {
    }
}
