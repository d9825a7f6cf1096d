/*
 * Shows a group of property items as a nested two-column grid inside the editing list. InitView
 * uses the item view itself as the list and gives it a vertical grid layout. CreateBindingSet then
 * attaches an adapter that picks a layout and view holder by each item's view-model type and fills
 * it from the group's Items. The group type maps back to this same class, so groups can nest, and
 * each level builds its own grid.
 */
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Assistant.ViewModel.TransportDocuments.Editing.Items;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using RENRILIO.UI.Platforms.Droid.Adapters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using R = Assistant.Droid.Resource;

namespace Assistant.Droid.ViewHolders.TransportDocuments.Editing
{
    public class MultipleSectionViewHolder : BindableViewHolder<MultipleSectionPropertyItemViewModel>
    {
        private MvxRecyclerView _recyclerView;

        public MultipleSectionViewHolder(nint handle, Android.Runtime.JniHandleOwnership ownership) : base(handle,
            ownership)
        {
        }

        public MultipleSectionViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
        }

        protected override void InitView(View itemView)
        {
            // The root of item_section_multiple must be an MvxRecyclerView. With any other root
            // the cast yields null and SetLayoutManager throws.
            _recyclerView = itemView as MvxRecyclerView;

            // A span count of 2 with vertical orientation fills rows of two, left to right and top
            // to bottom. For example, five items give three rows, and the last row holds one cell.
            var layomManager = new MvxGuardedGridLayoutManager(itemView.Context, 2)
            {
                Orientation = LinearLayoutManager.Vertical,
                ReverseLayout = false
            };

            _recyclerView.SetLayoutManager(layomManager);
        }

        protected override void CreateBindingSet(
            MvxFluentBindingDescriptionSet<
                BindableViewHolder<MultipleSectionPropertyItemViewModel>,
                MultipleSectionPropertyItemViewModel
            > itemSet
        )
        {
            // Only BindMultiItems receives BindingContext. Each chained BindItem call adds one
            // view-model type with its layout, ten types in all. A new item type has to be added
            // to this chain to be given a layout and view holder here.
            itemSet
                .Bind(_recyclerView.BindMultiItems<RecyclerViewBindableAdapter, BoolSectionPropertyItemViewModel,
                    BoolSectionViewHolder>(
                    BindingContext,
                    R.Layout.item_section_bool
                ).BindItem<TimeSectionPropertyItemViewModel, TimeSectionViewHolder>(
                        R.Layout.item_section_time
                    )
                    .BindItem<SelectSectionPropertyItemViewModel, SelectSectionViewHolder>(
                        R.Layout.item_section_select_spinner
                    )
                    .BindItem<LongTextSectionPropertyItemViewModel, LongTextSectionViewHolder>(
                        R.Layout.item_section_longtext
                    )
                    .BindItem<MultipleSectionPropertyItemViewModel, MultipleSectionViewHolder>(
                        R.Layout.item_section_multiple
                    )
                    .BindItem<StringSectionPropertyItemViewModel, StringSectionViewHolder>(
                        R.Layout.item_section_string
                    )
                    .BindItem<DateSectionPropertyItemViewModel, DateSectionViewHolder>(
                        R.Layout.item_section_date
                    )
                    .BindItem<PhoneNumberSectionPropertyItemViewModel, PhoneNumberSectionViewHolder>(
                        R.Layout.item_section_phonenumber
                    )
                    .BindItem<StreetSectionPropertyItemViewModel, StreetSectionViewHolder>(
                        R.Layout.item_section_street
                    )
                    .BindItem<CitySectionPropertyItemViewModel, CitySectionViewHolder>(
                        R.Layout.item_section_city
                    )
                )
                .For(v => v.ItemsSource)
                .To(vm => vm.Items);
        }
    }
}
