/*
 * Sort dialog for online orders built on SortDialogBaseFragment. It supplies its layout and, after
 * the base bindings, titles the dialog from a localized string and fills the sort-by radio group
 * from SortByItems. It hides the order section whenever IsAot is true. It is cancelable and is
 * presented as a dialog fragment inside fragment_container of an OnlineOrdersFragment host.
 */
using Android.Runtime;
using Android.Widget;
using RENRILIO.UI.Platforms.Droid.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Assistant.Droid.Bindings;
using Assistant.Droid.Views.Fragments.Abstract;
using Assistant.Extensions;
using Assistant.ViewModel.OnlineOrders;
using Assistant.ViewModel.OnlineOrders.Sorting;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Platforms.Android.Views;
using System;

namespace Assistant.Droid.Views.Fragments.OnlineOrders.Sorting
{
    [MvxDialogFragmentPresentation(Cancelable = true, FragmentContentId = Resource.Id.fragment_container, FragmentHostViewType = typeof(OnlineOrdersFragment))]
    [Register(nameof(OnlineOrdersSortDialogFragment))]
    public class OnlineOrdersSortDialogFragment : SortDialogBaseFragment<OnlineOrdersSortViewModel, OnlineOrdersSortStateViewModel>
    {
        public OnlineOrdersSortDialogFragment() : base(Resource.Layout.dialog_fragment_online_orders_sort)
        {
        }

        protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxFragmentView<OnlineOrdersSortViewModel>,
            OnlineOrdersSortViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);
            bindingSet.Bind(SortByTitleTextView)
                .For(v => v.Text)
                .ToLocalizationId(nameof(Resource.String.SortOptionsTitle));

            bindingSet.Bind(SortByRadioGroup)
                .For(v => v.ItemsSource)
                .To(vm => vm.SortByItems);

            // The order title and its radio group share the IsAot binding, so the label never
            // shows without its options or the reverse.
            bindingSet.Bind(OrderTitleTextView)
                .For(v => v.BindHidden())
                .To(vm => vm.IsAot);

            bindingSet.Bind(OrderRadioGroup)
                .For(v => v.BindHidden())
                .To(vm => vm.IsAot);
        }
    }
}
