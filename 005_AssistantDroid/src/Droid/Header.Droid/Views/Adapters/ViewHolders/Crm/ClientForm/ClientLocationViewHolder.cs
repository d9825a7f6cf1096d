/*
 * Displays one location entry as plain text, with the item's root view itself acting as the
 * TextView bound to Location. Unlike the client-form field holders, it derives directly from
 * BindableViewHolder and does not call the base InitView or CreateBindingSet.
 */
using System;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Assistant.ViewModel.Crm.ClientForm.Items;

namespace Assistant.Droid.ViewHolders.Crm.ClientForm
{
    [Register(nameof(ClientLocationViewHolder))]
    public class ClientLocationViewHolder : BindableViewHolder<ClientLocationItemViewModel>
    {
        private TextView _locationTextView;

        public ClientLocationViewHolder(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership)
        {
        }

        public ClientLocationViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
        }

        protected override void InitView(View itemView)
        {
            // A hard cast rather than FindViewById, so the item layout's root must itself be a
            // TextView, otherwise an InvalidCastException is thrown here.
            _locationTextView = (TextView)itemView;
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<ClientLocationItemViewModel>, ClientLocationItemViewModel> itemSet)
        {
            itemSet.Bind(_locationTextView)
                .To(vm => vm.Location);
        }
    }
}
