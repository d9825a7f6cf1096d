/*
 * Sort dialog for price tags, built on the shared sort dialog base with the price tags layout and
 * sort view models. It hides the sort-by title and radio group, so that choice is never shown
 * here. It is cancelable and hosted over the trade documents fragment.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Assistant.Droid.Views.Fragments.Abstract;
using Assistant.Droid.Views.Fragments.TradeDocuments;
using Assistant.ViewModel.PriceTags.Sorting;
using RENRILIO.UI.Platforms.Droid.Extensions;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Resource = Assistant.Droid.Resource;

namespace Assistant.Droid.Views.Fragments.PriceTags
{
    [MvxDialogFragmentPresentation(
        Cancelable = true, FragmentContentId = Resource.Id.content_frame, FragmentHostViewType = typeof(TradeDocumentsFragment))]
    [Register("PriceTagsSortDialogFragment")]
    public class PriceTagsSortDialogFragment : SortDialogBaseFragment<PriceTagsSortViewModel, PriceTagsSortStateViewModel>
    {
        public PriceTagsSortDialogFragment()
            : base(Resource.Layout.dialog_fragment_price_tags_sorting)
        { }

        protected override void InitView()
        {
            base.InitView();
            // Both views are hidden only after base.InitView has set up the inherited sort
            // controls. Gone also removes them from the layout, so they take up no space.
            SortByTitleTextView.Visibility = ViewStates.Gone;
            SortByRadioGroup.Visibility = ViewStates.Gone;
        }
    }
}
