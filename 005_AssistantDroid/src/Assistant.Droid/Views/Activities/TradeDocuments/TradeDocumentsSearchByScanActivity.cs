/*
 * Activity for searching trade documents by scan. It only binds the generic scan-search base to
 * TradeDocumentsSearchByScanViewModel and adds no members. It is portrait-only, and the window
 * does not adjust for the keyboard.
 */
using Android.Content.PM;
using Android.Views;
using AndroidX.SwipeRefreshLayout.Widget;
using Assistant.Droid.Callbacks;
using Assistant.Droid.ViewHolders.Cart;
using Assistant.Droid.ViewHolders.TradeDocuments;
using Assistant.Droid.Views.Activities.Abstract;
using Assistant.ViewModel.Documents.Search;
using Google.Android.Material.Button;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using System.Runtime.CompilerServices;
using Assistant.Extensions;
using Assistant.ViewModel.Cart;
using Assistant.ViewModel.Documents.Editing;

namespace Assistant.Droid.Views.Activities.TradeDocuments
{
    [MvxActivityPresentation]
    [Activity(Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustNothing)]
    public class TradeDocumentsSearchByScanActivity : BaseGenericSearchByScanActivity<TradeDocumentsSearchByScanViewModel>
    {}
}
