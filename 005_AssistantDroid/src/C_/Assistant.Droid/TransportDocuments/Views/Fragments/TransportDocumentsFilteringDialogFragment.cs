/*
 * Declares the filtering dialog for transport documents: it is shown over
 * TransportDocumentsFragment and reuses the shared filtering base, combining the transport
 * filtering view model with the trade documents filtering state view model.
 */
using Assistant.Droid.Views.Fragments.Abstract;
using Assistant.ViewModel.TransportDocuments.Filtering;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Assistant.Droid.Views.Fragments.TransportDocuments
{
    [MvxDialogFragmentPresentation(FragmentHostViewType = typeof(TransportDocumentsFragment))]
    public class TransportDocumentsFilteringDialogFragment : FilteringDialogBaseFragment<TransportDocumentsFilteringViewModel, ViewModel.Documents.Filtering.TradeDocumentsFilteringStateViewModel>
    {
        public TransportDocumentsFilteringDialogFragment() : base(Resource.Layout.fragment_filtering_transportdocuments_dialog) { }
    }
}
