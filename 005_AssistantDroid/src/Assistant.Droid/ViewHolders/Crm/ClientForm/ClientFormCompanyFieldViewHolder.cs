/*
 * Shows a company field of the client form as a tappable row with a trailing icon. InitView runs
 * the base lookup, then finds the text, icon and row views. CreateBindingSet connects them to the
 * item view model after the base bindings. Tapping the row runs SelectCommand. The icon switches
 * between a clear drawable and a search drawable depending on CanClear.
 */
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Assistant.Data.Entities.Crm.ClientForm.Fields;
using Assistant.Droid.Converters;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.ViewModel.Crm.ClientForm.Items;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Assistant.Droid.ViewHolders.Crm.ClientForm
{
    public class ClientFormCompanyFieldViewHolder : BaseClientFormFieldViewHolder<ClientFormCompanyFieldItemViewModel, ClientFormEditFieldEntity>
    {
        private TextView _textView;
        private ImageView _imageView;
        private RelativeLayout _formView;

        public ClientFormCompanyFieldViewHolder(nint handle, JniHandleOwnership ownership)
            : base(handle, ownership) { }

        public ClientFormCompanyFieldViewHolder(View itemView, IMvxAndroidBindingContext context)
            : base(itemView, context) { }

        protected override void InitView(View itemView)
        {
            base.InitView(itemView);
            _textView = itemView.FindViewById<TextView>(Resource.Id.client_form_field_text_view);
            _imageView = itemView.FindViewById<ImageView>(Resource.Id.client_form_field_image_view);
            _formView = itemView.FindViewById<RelativeLayout>(Resource.Id.client_form_field_view);
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<ClientFormCompanyFieldItemViewModel>, ClientFormCompanyFieldItemViewModel> itemSet)
        {
            base.CreateBindingSet(itemSet);
            // No For target is given, so the TextView's default binding target receives the
            // field's text value.
            itemSet.Bind(_textView).To(vm => vm.FieldTextValue);

            itemSet.Bind(_formView).For(v => v.BindClick()).To(vm => vm.SelectCommand);

            // BoolToResourceIdConverter gets both drawable ids as its parameter and picks one of
            // them from CanClear. The icon therefore changes as soon as CanClear does.
            itemSet.Bind(_imageView).For(v => v.BindDrawableId()).To(vm => vm.CanClear).WithConversion(new BoolToResourceIdConverter(), (Resource.Drawable.ic_clear, Resource.Drawable.ic_search_loupe));
            itemSet.Bind(_imageView).For(v => v.BindClick()).To(vm => vm.ClearCommand);
            // Clickable and Enabled also follow CanClear. The clear command can therefore be
            // triggered from the icon only while clearing is possible.
            itemSet.Bind(_imageView).For(v => v.Clickable).To(vm => vm.CanClear);
            itemSet.Bind(_imageView).For(v => v.Enabled).To(vm => vm.CanClear);
        }
    }
}
