/*
 * Supplies a holder for price-tag history detail rows that adds nothing of its own: both
 * constructors pass straight to MutableProductItemBaseViewHolder, so any view lookup and binding
 * come from that base with IProductEntity and PriceTagsHistoryDetailsItemViewModel as its type
 * arguments.
 */
using Android.Views;
using Assistant.Data.Entities;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.ViewModel.PriceTags.Preview;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Assistant.Droid.ViewHolders.PriceTags
{
    public class PriceTagsHistoryDetailsViewHolder : MutableProductItemBaseViewHolder<IProductEntity, PriceTagsHistoryDetailsItemViewModel>
    {
        public PriceTagsHistoryDetailsViewHolder(nint handle, Android.Runtime.JniHandleOwnership ownership) 
            : base(handle, ownership)
        {
        }

        public PriceTagsHistoryDetailsViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
        }
    }
}
