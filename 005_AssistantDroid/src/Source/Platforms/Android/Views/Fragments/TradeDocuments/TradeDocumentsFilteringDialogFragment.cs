/*
 * Dialog for filtering the trade documents list, shown over TradeDocumentsFragment; the shared
 * filtering base does the work, and this type supplies only the layout and the view-model types.
 */
using Assistant.Droid.Views.Fragments.Abstract;
using Assistant.ViewModel.Documents.Filtering;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Assistant.Droid.Views.Fragments.TradeDocuments
{
    [MvxDialogFragmentPresentation(FragmentContentId = Resource.Id.navigation_host_container, FragmentHostViewType = typeof(TradeDocumentsFragment))]
    public class TradeDocumentsFilteringDialogFragment : FilteringDialogBaseFragment<TradeDocumentsFilteringViewModel, TradeDocumentsFilteringStateViewModel>
    {
        public TradeDocumentsFilteringDialogFragment() : base(Resource.Layout.trade_documents_filtering_dialog_fragment) { }
    }
}
