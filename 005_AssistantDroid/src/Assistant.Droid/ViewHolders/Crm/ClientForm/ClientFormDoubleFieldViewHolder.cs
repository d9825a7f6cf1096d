/*
 * Binds a numeric field of the client form to an edit box. InitView runs the base lookup and finds
 * the EditText. CreateBindingSet adds one text binding after the base bindings.
 */
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Assistant.Data.Entities.Crm.ClientForm.Fields;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.ViewModel.Crm.ClientForm.Items;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Assistant.Droid.ViewHolders.Crm.ClientForm
{
    public class ClientFormDoubleFieldViewHolder : BaseClientFormFieldViewHolder<ClientFormDoubleFieldItemViewModel, ClientFormEditFieldEntity>
    {
        private EditText _fieldEditText;

        public ClientFormDoubleFieldViewHolder(nint handle, JniHandleOwnership ownership)
            : base(handle, ownership) { }

        public ClientFormDoubleFieldViewHolder(View itemView, IMvxAndroidBindingContext context)
            : base(itemView, context) { }

        protected override void InitView(View itemView)
        {
            base.InitView(itemView);
            // This id is the same one the company field uses for its TextView. The double-field
            // layout must declare it on an EditText, or the typed lookup cannot yield an EditText.
            _fieldEditText = itemView.FindViewById<EditText>(Resource.Id.client_form_field_text_view);
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<ClientFormDoubleFieldItemViewModel>, ClientFormDoubleFieldItemViewModel> itemSet)
        {
            base.CreateBindingSet(itemSet);
            // The number travels as text in FieldTextValue, not as a double. With no mode given,
            // MvvmCross binds EditText text two-way, so edits flow back to the view model.
            itemSet.Bind(_fieldEditText).For(v => v.Text).To(vm => vm.FieldTextValue);
        }
    }
}
