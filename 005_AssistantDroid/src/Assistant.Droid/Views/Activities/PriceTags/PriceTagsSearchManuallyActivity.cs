/*
 * Manual document search screen for price tags, with all behavior taken from the generic
 * manual-search base activity. This class only fixes the view model type and passes a layout that
 * TradeDocumentsSearchManuallyActivity also uses. The screen is portrait-only, resizes for the
 * keyboard and starts with it hidden.
 */
using Android.Content.PM;
using Android.Views;
using AndroidX.SwipeRefreshLayout.Widget;
using Assistant.Droid.Bindings;
using Assistant.Droid.LayoutManagers;
using Assistant.Droid.ViewHolders;
using Assistant.Droid.Views.Activities.Abstract;
using Assistant.Extensions;
using Assistant.ViewModel.PriceTags.Search;
using RENRILIO.UI.Platforms.Droid.Adapters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using Google.Android.Material.Button;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Converters;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using System.Runtime.CompilerServices;

namespace Assistant.Droid.Views.Activities.PriceTags
{
    [MvxActivityPresentation]
    [Activity(Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateAlwaysHidden)]
    public class PriceTagsSearchManuallyActivity : DocumentsSearchManuallyBaseActivity<PriceTagsDocumentsSearchManuallyViewModel>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PriceTagsSearchManuallyActivity() : base(Resource.Layout.trade_documents_search_manually_settings_activity) { }
    }
}
