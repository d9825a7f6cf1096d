/*
 * Displays a client-form location field as a tappable row with an edit or clear icon. The text
 * shows FieldTextValue, and tapping the row runs SelectCommand. The icon's drawable, clickability
 * and enabled state all follow CanClear, and a tap on the icon runs ClearCommand. InitView must
 * run first so that the three view fields are set before CreateBindingSet binds them.
 */
using System;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Assistant.Data.Entities.Crm.ClientForm.Fields;
using Assistant.Droid.Converters;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.ViewModel.Crm.ClientForm.Items;

namespace Assistant.Droid.ViewHolders.Crm.ClientForm
{
    [Register(nameof(ClientFormLocationFieldViewHolder))]
    public class ClientFormLocationFieldViewHolder : BaseClientFormFieldViewHolder<ClientFormLocationFieldItemViewModel, ClientFormEditFieldEntity>
    {
        /// <summary>
        /// Looked up as a TextView even though the id is fieldEditText, so this holder only shows
        /// the value and never reads typed input from it.
        /// </summary>
        private TextView _textView;
        private ImageView _imageView;
        /// <summary>
        /// The whole form row acts as the tap target for selecting a location.
        /// </summary>
        private RelativeLayout _formView;

        public ClientFormLocationFieldViewHolder(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership)
        {
        }

        public ClientFormLocationFieldViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
        }

        protected override void InitView(View itemView)
        {
            base.InitView(itemView);

            _textView = itemView.FindViewById<TextView>(Resource.Id.fieldEditText);
            _imageView = itemView.FindViewById<ImageView>(Resource.Id.imageImageView);
            _formView = itemView.FindViewById<RelativeLayout>(Resource.Id.formView);
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<ClientFormLocationFieldItemViewModel>, ClientFormLocationFieldItemViewModel> itemSet)
        {
            base.CreateBindingSet(itemSet);

            itemSet.Bind(_textView)
                .To(vm => vm.FieldTextValue);

            itemSet.Bind(_formView)
                .For(v => v.BindClick())
                .To(vm => vm.SelectCommand);

            // BoolToResourceIdConverter picks one drawable from the pair passed as its parameter,
            // according to CanClear, so the icon looks disabled when clearing isn't possible.
            itemSet.Bind(_imageView)
                .For(v => v.BindDrawableId())
                .To(vm => vm.CanClear)
                .WithConversion<BoolToResourceIdConverter>((Resource.Drawable.ic_edit, Resource.Drawable.ic_edit_disabled));

            itemSet.Bind(_imageView)
                .For(v => v.BindClick())
                .To(vm => vm.ClearCommand);

            // Clickable and Enabled are bound to the same CanClear value that picks the icon, so
            // the icon's state and its appearance change together.
            itemSet.Bind(_imageView)
                .For(v => v.Clickable)
                .To(vm => vm.CanClear);

            itemSet.Bind(_imageView)
                .For(v => v.Enabled)
                .To(vm => vm.CanClear);
        }
    }
}
