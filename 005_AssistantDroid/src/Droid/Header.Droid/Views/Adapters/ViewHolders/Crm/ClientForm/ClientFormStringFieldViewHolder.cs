/*
 * Shows an editable client-form text field. InitView finds the EditText, and CreateBindingSet
 * binds its Text property to FieldTextValue. Under MvvmCross's default two-way mode, what the user
 * types flows back into the view model, and changes made by the view model appear in the field.
 * InitView must run first, or the binding target is null.
 */
using System;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Assistant.Data.Entities.Crm.ClientForm.Fields;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.ViewModel.Crm.ClientForm.Items;

namespace Assistant.Droid.ViewHolders.Crm.ClientForm
{
    [Register(nameof(ClientFormStringFieldViewHolder))]
    public class ClientFormStringFieldViewHolder : BaseClientFormFieldViewHolder<ClientFormStringFieldItemViewModel, ClientFormEditFieldEntity>
    {
        private EditText _fieldEditText;

        public ClientFormStringFieldViewHolder(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership)
        {
        }

        public ClientFormStringFieldViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
        }

        protected override void InitView(View itemView)
        {
            base.InitView(itemView);

            _fieldEditText = itemView.FindViewById<EditText>(Resource.Id.fieldEditText);
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<ClientFormStringFieldItemViewModel>, ClientFormStringFieldItemViewModel> itemSet)
        {
            base.CreateBindingSet(itemSet);

            // Text is named explicitly rather than left to the EditText's default binding target.
            itemSet.Bind(_fieldEditText)
                .For(v => v.Text)
                .To(vm => vm.FieldTextValue);
        }
    }
}
