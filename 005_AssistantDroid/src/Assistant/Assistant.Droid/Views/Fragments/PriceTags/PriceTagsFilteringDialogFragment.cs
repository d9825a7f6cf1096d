/*
 * Dialog fragment for filtering price tags. The filtering base class does the work; this type only
 * supplies its layout and pairs the price tags filtering view model with its state view model.
 * MvvmCross shows it over the price tags history fragment.
 */
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;
using Assistant.Droid.Views.Fragments.Abstract;
using Assistant.ViewModel.PriceTags.Filtering;
using RENRILIO.UI.Platforms.Droid.Extensions;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Resource = Assistant.Droid.Resource;

namespace Assistant.Droid.Views.Fragments.PriceTags
{
    [MvxDialogFragmentPresentation(
        FragmentContentId = Resource.Id.content_frame, FragmentHostViewType = typeof(PriceTagsHistoryFragment))]
    public class PriceTagsFilteringDialogFragment : FilteringDialogBaseFragment<PriceTagsFilteringViewModel, PriceTagsFilteringStateViewModel>
    {
        public PriceTagsFilteringDialogFragment()
            : base(Resource.Layout.dialog_fragment_price_tags_filtering)
        { }
    }
}
