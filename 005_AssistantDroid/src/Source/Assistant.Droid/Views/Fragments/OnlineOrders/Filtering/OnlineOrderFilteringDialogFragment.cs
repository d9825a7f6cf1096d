/*
 * Filter dialog for online orders that adds nothing to FilteringDialogBaseFragment except its
 * layout resource. The attribute presents it as a dialog fragment inside fragment_container of an
 * OnlineOrdersFragment host.
 */
using Assistant.ViewModel.OnlineOrders.Filtering;
using RENRILIO.UI.Platforms.Droid.Views;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Assistant.Droid.Views.Fragments.Abstract;

namespace Assistant.Droid.Views.Fragments.OnlineOrders.Filtering
{
    [MvxDialogFragmentPresentation(FragmentContentId = Resource.Id.fragment_container, FragmentHostViewType = typeof(OnlineOrdersFragment))]

    public class OnlineOrderFilteringDialogFragment : FilteringDialogBaseFragment<OnlineOrderFilteringViewModel, OnlineOrderFilteringStateViewModel>
    {
        public OnlineOrderFilteringDialogFragment() : base(Resource.Layout.dialog_fragment_online_orders_filter)
        {
        }

    }
}
