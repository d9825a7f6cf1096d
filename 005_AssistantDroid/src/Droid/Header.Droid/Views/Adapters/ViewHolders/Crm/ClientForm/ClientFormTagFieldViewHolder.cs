/*
 * Shows a client-form tag field as Material chips. InitView finds the ChipGroup, and
 * CreateBindingSet uses the BindChipItems custom binding to fill that group from the view model's
 * FieldTags collection. The base bindings are added first, and then the chip binding. The
 * ChipGroup has to be found in InitView before this binding can attach to it.
 */
using System;
using Android.Runtime;
using Android.Views;
using Google.Android.Material.Chip;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Assistant.Data.Entities.Crm.ClientForm.Fields;
using Assistant.Droid.Bindings;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.ViewModel.Crm.ClientForm.Items;

namespace Assistant.Droid.ViewHolders.Crm.ClientForm
{
    [Register(nameof(ClientFormTagFieldViewHolder))]
    public class ClientFormTagFieldViewHolder : BaseClientFormFieldViewHolder<ClientFormTagFieldItemViewModel, ClientFormEditFieldEntity>
    {
        private ChipGroup _chipGroup;

        public ClientFormTagFieldViewHolder(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership)
        {
        }

        public ClientFormTagFieldViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
        }

        protected override void InitView(View itemView)
        {
            base.InitView(itemView);

            _chipGroup = itemView.FindViewById<ChipGroup>(Resource.Id.tagsChipGroup);
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<ClientFormTagFieldItemViewModel>, ClientFormTagFieldItemViewModel> itemSet)
        {
            base.CreateBindingSet(itemSet);

            // The chips come entirely from this binding, so when FieldTags is replaced the chip
            // group is expected to reflect the new collection.
            itemSet.Bind(_chipGroup)
                .For(v => v.BindChipItems())
                .To(vm => vm.FieldTags);
        }
    }
}
