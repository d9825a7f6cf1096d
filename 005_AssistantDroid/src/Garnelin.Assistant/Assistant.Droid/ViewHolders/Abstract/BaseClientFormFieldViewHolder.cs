/*
 * Android row for a client form field: it pads the item view on the left and right and shows the
 * view model's FieldName in a title text view, adding that binding on top of whatever the base
 * class binds.
 */
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Assistant.Data.Entities.Crm.Abstract;
using Assistant.ViewModel.Crm.ClientForm.Abstract.Items;
using RENRILIO.UI.Platforms.Droid.Extensions;
using Assistant.Droid.ViewHolders.Crm.ClientForm.Abstract;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Binding.BindingContext;

namespace Assistant.Droid.ViewHolders.Abstract
{
    public class BaseClientFormFieldViewHolder<TViewModel, TEntity> : ClientFormFieldViewHolder<TViewModel, TEntity>
        where TViewModel : BaseClientFormFieldItemViewModel<TEntity>
        where TEntity : BaseClientFormFieldEntity
    {
        private TextView _titleTextView;

        public BaseClientFormFieldViewHolder(System.IntPtr handle, Android.Runtime.JniHandleOwnership ownership) : base(handle, ownership) { }

        public BaseClientFormFieldViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context) { }

        protected override void InitView(View itemView)
        {
            // The medium margin dimension is applied only to the left and right; top and bottom
            // padding are set to zero.
            var margin = Resource.Dimension.mediumMargin.GetIntDimen();
            itemView.SetPadding(margin, 0, margin, 0);
            _titleTextView = itemView.FindViewById<TextView>(Resource.Id.titleTextView);
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<RENRILIO.UI.Platforms.Droid.ViewHolders.BindableViewHolder<TViewModel>, TViewModel> itemSet)
        {
            // The base bindings are kept, and the title binding is added after them.
            base.CreateBindingSet(itemSet);
            itemSet.Bind(_titleTextView).To(vm => vm.FieldName);
        }
    }
}
