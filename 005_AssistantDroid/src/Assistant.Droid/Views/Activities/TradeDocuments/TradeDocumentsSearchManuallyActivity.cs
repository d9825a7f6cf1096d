/*
 * Manual search screen for trade documents, built on the shared manual-search base and the same
 * layout that PriceTagsSearchManuallyActivity uses. It adds one thing, a toggle group for choosing
 * a document type. InitView makes the group visible, and CreateBindings fills its buttons from
 * AvailableDocumentTypesStringPresentation. The checked button is tied to SelectedDocumentIndex.
 */
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using Assistant.Droid.Bindings;
using Assistant.Droid.ViewHolders;
using Assistant.Droid.ViewHolders.TradeDocuments;
using Assistant.Droid.Views.Activities.Abstract;
using Assistant.Extensions;
using Assistant.ViewModel.Documents.Search;
using Google.Android.Material.Button;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using System.Runtime.CompilerServices;

namespace Assistant.Droid.Views.Activities.TradeDocuments
{
    [MvxActivityPresentation]
    [Activity(Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateAlwaysHidden)]
    public class TradeDocumentsSearchManuallyActivity : DocumentsSearchManuallyBaseActivity<TradeDocumentsSearchManuallyViewModel>
    {
        /// <summary>
        /// Toggle group of document types; it belongs to the shared layout.
        /// </summary>
        private MaterialButtonToggleGroup _documentTypeToggleGroup;

        /// <summary>
        /// Constructor
        /// </summary>
        public TradeDocumentsSearchManuallyActivity() : base(Resource.Layout.trade_documents_search_manually_settings_activity) { }

        #region Private methods

        /// <summary>
        /// Init layout views
        /// </summary>
        protected override void InitView()
        {
            base.InitView();

            _documentTypeToggleGroup = FindViewById<MaterialButtonToggleGroup>(Resource.Id.buttonsToggleGroup);
            // Only this screen makes the group visible; the price tags search screen, which uses
            // the same layout, never touches it.
            _documentTypeToggleGroup.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Create view binding set
        /// </summary>
        /// <param name="bindingSet">view binding set</param>
        protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxAndroidView<TradeDocumentsSearchManuallyViewModel>, TradeDocumentsSearchManuallyViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            // The group's buttons come from the view model's list of document type strings.
            bindingSet.Bind(_documentTypeToggleGroup).For(v => v.BindItems()).To(vm => vm.AvailableDocumentTypesStringPresentation);
            // The checked button is tied to the view model's SelectedDocumentIndex.
            bindingSet.Bind(_documentTypeToggleGroup).For(v => v.BindCheckedButton()).To(vm => vm.SelectedDocumentIndex);
        }

        #endregion
    }
}
