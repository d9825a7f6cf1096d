/*
 * Portrait screen that searches online orders by scanning. All of its behaviour comes from the
 * generic search-by-scan base activity, typed to the online order search view model, and the
 * window does not resize when the keyboard opens.
 */
using Android.Content.PM;
using Android.Views;
using Assistant.Droid.Views.Activities.Abstract;
using Assistant.ViewModel.OnlineOrders.Search;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Android.App;

namespace Assistant.Droid.Views.Activities.OnlineOrders;

[MvxActivityPresentation]
[Activity(Theme = "@style/AppTheme", 
    ScreenOrientation = ScreenOrientation.Portrait, 
    WindowSoftInputMode = SoftInput.AdjustNothing)]
public class OnlineOrdersSearchByScanActivity : BaseGenericSearchByScanActivity<OnlineOrderSearchViewModel>
{
    public OnlineOrdersSearchByScanActivity() 
    { 
    }
}
