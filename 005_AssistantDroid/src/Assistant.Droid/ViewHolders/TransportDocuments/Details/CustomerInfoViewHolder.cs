/*
 * Shows customer info as an expandable section whose expanded part is a list of contact persons.
 * InitView lets the base set up its views first, then inflates the contacts layout into the
 * expandable area, and only after that looks up and decorates the recycler. CreateBindingSet keeps
 * the base bindings and feeds PersonItems into that recycler, with each row using PersonViewHolder
 * and the contact-person item layout.
 */
using System;
using Android.Runtime;
using Android.Views;
using Assistant.Droid.Decorators;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.ViewModel.TransportDocuments.Preview.Items;
using AndroidX.RecyclerView.Widget;
using RENRILIO.UI.Platforms.Droid.Adapters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Assistant.Droid.ViewHolders.TransportDocuments.Details
{
    public class CustomerInfoViewHolder : ExpandableArrowViewHolder<CustomerInfoItemViewModel>
    {
        private MvxRecyclerView _recyclerView;

        public CustomerInfoViewHolder(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership) { }
        public CustomerInfoViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context) { }

        protected override void InitView(View itemView)
        {
            base.InitView(itemView);

            // This inflation runs before the rv_contacts lookup below, so the lookup can find the
            // recycler that this layout adds.
            InflateExpandableView(Resource.Layout.view_business_contacts);

            _recyclerView = itemView.FindViewById<MvxRecyclerView>(Resource.Id.rv_contacts);
            // Only the fourth decoration value is non-zero, which gives each contact row a
            // space_xxs gap.
            var verticalMargin = Resource.Dimension.space_xxs.GetIntDimen();
            var decorator = new RecyclerItemDecoration(0, 0, 0, verticalMargin);
            _recyclerView.AddItemDecoration(decorator);
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<CustomerInfoItemViewModel>,
            CustomerInfoItemViewModel> itemSet)
        {
            // Calling the base first keeps the bindings that the base class sets up for its own
            // views.
            base.CreateBindingSet(itemSet);

            itemSet.Bind(_recyclerView.BindItem<RecyclerViewBindableAdapter, PersonItemViewModel, PersonViewHolder>(
                BindingContext, Resource.Layout.item_contact_person))
                .For(v => v.ItemsSource).To(vm => vm.PersonItems);
        }
    }
}
