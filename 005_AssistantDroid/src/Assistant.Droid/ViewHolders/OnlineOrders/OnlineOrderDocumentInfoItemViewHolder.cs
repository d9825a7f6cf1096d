/*
 * Renders an online-order document info item as a nested list. InitView finds an MvxRecyclerView,
 * and CreateBindingSet registers a holder and layout for each section view-model type, then binds
 * the list's ItemsSource to the item's Sections. Each section is then drawn by the holder paired
 * with its type in that chain.
 */
using Android.Views;
using Assistant.Droid.ViewHolders.OnlineOrders.Preview;
using Assistant.ViewModel.OnlineOrders.Preview.Items;
using RENRILIO.UI.Platforms.Droid.Adapters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Assistant.Droid.ViewHolders.OnlineOrders
{
    public class OnlineOrderDocumentInfoItemViewHolder : BindableViewHolder<OnlineOrderDocumentInfoItemViewModel>
    {
        MvxRecyclerView _recyclerView;

        public OnlineOrderDocumentInfoItemViewHolder(nint handle, Android.Runtime.JniHandleOwnership ownership)
            : base(handle, ownership)
        {

        }

        public OnlineOrderDocumentInfoItemViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
        }

        protected override void InitView(View itemView)
        {
            _recyclerView = itemView.FindViewById<MvxRecyclerView>(Resource.Id.recycler_view);
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<OnlineOrderDocumentInfoItemViewModel>, OnlineOrderDocumentInfoItemViewModel> itemSet)
        {

            // Each BindItem pairs a view-model type with a holder and a layout resource. The first
            // pair is this same type and holder, so a section of type
            // OnlineOrderDocumentInfoItemViewModel is shown as a further nested instance with its
            // own inner list. Of these steps, only BindMultiItems is given the adapter type and
            // this holder's BindingContext.
            itemSet.Bind(
                    _recyclerView.BindItem<OnlineOrderDocumentInfoItemViewModel, OnlineOrderDocumentInfoItemViewHolder>(Resource.Layout.item_online_order_info)
                    .BindMultiItems<RecyclerViewBindableAdapter, EditableCommentItemViewModel, EditableCommentItemViewHolder>(BindingContext, Resource.Layout.item_online_order_editable_comment)
                    .BindItem<AssigneeItemViewModel, AssigneeItemViewHolder>(Resource.Layout.item_assignee)
                    .BindItem<BasisItemViewModel, BasisItemViewHolder>(Resource.Layout.item_basis)
                    .BindItem<OnlineDocumentBarcodesItemViewModel, OnlineDocumentBarcodesItemViewHolder>(Resource.Layout.item_online_document_barcode_weight_options)
                    .BindItem<DocumentItemsCountItemViewModel, DocumentItemsCountItemViewHolder>(Resource.Layout.item_online_document_info_items_count)
                    .BindItem<NoteItemViewModel, NoteItemViewHolder>(Resource.Layout.item_info_note)
                    .BindItem<OnlineDocumentDepartmentItemViewModel, DepartmentItemViewHolder>(Resource.Layout.item_online_order_depratment))
                .For(v => v.ItemsSource)
                .To(vm => vm.Sections);
        }
    }
}
