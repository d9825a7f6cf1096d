/*
 * Shows a client-form field as read-only text. InitView gives the row a chart-style background and
 * finds the value TextView, and CreateBindingSet binds that view to the item's Value. Nothing here
 * sends input back to the view model.
 */
using System;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Assistant.Data.Entities.Crm.ClientForm;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.ViewModel.Crm.ClientForm.Items;

namespace Assistant.Droid.ViewHolders.Crm.ClientForm
{
    [Register(nameof(ClientFormReadFieldViewHolder))]
    public class ClientFormReadFieldViewHolder : BaseClientFormFieldViewHolder<ClientFormReadFieldItemViewModel, ClientFormFieldEntity>
    {
        private TextView _valueTextView;

        public ClientFormReadFieldViewHolder(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership)
        {
        }

        public ClientFormReadFieldViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
        }

        protected override void InitView(View itemView)
        {
            base.InitView(itemView);
            // The background is set once, when the holder's views are looked up, not on each
            // rebind, so it stays the same across reuse.
            itemView.SetBackgroundResource(Resource.Drawable.charts_bg);

            _valueTextView = itemView.FindViewById<TextView>(Resource.Id.fieldValueTextView);
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<ClientFormReadFieldItemViewModel>, ClientFormReadFieldItemViewModel> itemSet)
        {
            base.CreateBindingSet(itemSet);

            // No For(...) is given, so the binding targets the TextView's default property and
            // Value is shown as displayed text.
            itemSet.Bind(_valueTextView)
                .To(vm => vm.Value);
        }
    }
}
