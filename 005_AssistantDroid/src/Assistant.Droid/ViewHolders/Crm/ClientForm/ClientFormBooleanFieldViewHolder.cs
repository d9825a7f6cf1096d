/*
 * Binds one boolean field of the client edit form to a checkbox. InitView finds the checkbox in
 * the item layout. CreateBindingSet reads that field to connect the label, the click and the
 * checked state to the item view model after the base bindings.
 */
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Assistant.Data.Entities.Crm.ClientForm.Fields;
using Assistant.Droid.ViewHolders.Crm.ClientForm.Abstract;
using Assistant.ViewModel.Crm.ClientForm.Items;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Assistant.Droid.ViewHolders.Crm.ClientForm
{
    public class ClientFormBooleanFieldViewHolder : ClientFormFieldViewHolder<ClientFormBooleanFieldItemViewModel, ClientFormEditFieldEntity>
    {
        /// <summary>
        /// CreateBindingSet binds this field, so InitView must assign it before the bindings are
        /// created.
        /// </summary>
        private CheckBox _checkbox;

        public ClientFormBooleanFieldViewHolder(nint handle, JniHandleOwnership ownership)
            : base(handle, ownership) { }

        public ClientFormBooleanFieldViewHolder(View itemView, IMvxAndroidBindingContext context)
            : base(itemView, context) { }

        protected override void InitView(View itemView)
        {
            _checkbox = itemView.FindViewById<CheckBox>(Resource.Id.client_form_field_checkbox);
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<ClientFormBooleanFieldItemViewModel>, ClientFormBooleanFieldItemViewModel> itemSet)
        {
            base.CreateBindingSet(itemSet);
            itemSet.Bind(_checkbox).For(v => v.Text).To(vm => vm.FieldName);
            // Taps reach the view model through the toggle command rather than a two-way Checked
            // binding. The one-way binding below then pushes IsSelected back onto the checkbox.
            itemSet.Bind(_checkbox).For(v => v.BindClick()).To(vm => vm.ToggleSelectionStateCommand);
            itemSet.Bind(_checkbox).For(v => v.Checked).OneWay().To(vm => vm.IsSelected);
        }
    }
}
