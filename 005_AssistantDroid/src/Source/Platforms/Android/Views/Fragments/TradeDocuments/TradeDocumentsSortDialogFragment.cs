/*
 * Sort dialog for the trade documents list; it is shown over TradeDocumentsFragment and the user
 * can cancel it. The base class provides the title text view and the radio group. This class sets
 * the title from a localization key and fills the group with the sort options from the view model.
 */
using Android.Runtime;
using Android.Widget;
using Assistant.Droid.Views.Fragments.Abstract;
using Assistant.Extensions;
using Assistant.ViewModel.Documents.Sorting;
using Java.Lang;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.ViewModels;
using static Android.Widget.RadioGroup;

namespace Assistant.Droid.Views.Fragments.TradeDocuments
{
    [MvxDialogFragmentPresentation(Cancelable = true,
        FragmentContentId = Resource.Id.navigation_host_container,
        FragmentHostViewType = typeof(TradeDocumentsFragment))]
    [Register(nameof(TradeDocumentsSortDialogFragment))]
    public class TradeDocumentsSortDialogFragment : SortDialogBaseFragment<TradeDocumentsSortViewModel, TradeDocumentsSortStateViewModel>
    {
        public TradeDocumentsSortDialogFragment() : base(Resource.Layout.trade_documents_sorting_dialog_fragment) { }

        protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxFragmentView<TradeDocumentsSortViewModel>, TradeDocumentsSortViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            bindingSet.Bind(SortByTitleTextView)
                .For(v => v.Text)
                .ToLocalizationId("SortOptionsTitle");

            // Each entry in SortByItems becomes one option in the radio group.
            bindingSet.Bind(SortByRadioGroup)
                .For(v => v.ItemsSource)
                .To(vm => vm.SortByItems);
        }
    }
}
