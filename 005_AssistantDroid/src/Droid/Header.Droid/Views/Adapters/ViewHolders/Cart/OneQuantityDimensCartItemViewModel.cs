/*
 * Displays one cart item with a single quantity editor, where the buyer can step or type an amount
 * in the item's unit. InitView looks up the EditQuantityView, and CreateBindingSet then wires that
 * control's editing flag, unit label, text, integer mode and plus/minus buttons to the item view
 * model. CreateBindingSet reads _quantityView directly, so InitView must run first or every Bind
 * call here gets a null target.
 */
using System;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Assistant.Droid.Bindings;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.ViewModel.Cart.CartItem;

namespace Assistant.Droid.ViewHolders.Cart
{
    [Register(nameof(OneQuantityDimensCartViewHolder))]
    public class OneQuantityDimensCartViewHolder : QuantityDimensCartViewHolderBase<OneQuantityDimensCartItemViewModel>
    {
        /// <summary>
        /// Set in InitView and null until then; every binding below hangs off this one control.
        /// </summary>
        private Views.Controls.EditQuantityView _quantityView;

        /// <summary>
        /// Constructor the Xamarin.Android runtime uses when it has to wrap a Java object that
        /// already exists.
        /// </summary>
        public OneQuantityDimensCartViewHolder(IntPtr handle, JniHandleOwnership ownership)
            : base(handle, ownership)
        {
        }

        public OneQuantityDimensCartViewHolder(View itemView, IMvxAndroidBindingContext context)
            : base(itemView, context)
        {
        }

        protected override void CreateBindingSet(
            MvxFluentBindingDescriptionSet<BindableViewHolder<OneQuantityDimensCartItemViewModel>,
                OneQuantityDimensCartItemViewModel> itemSet)
        {
            // Base bindings come first so the shared cart-item bindings exist before the
            // quantity-specific ones are added.
            base.CreateBindingSet(itemSet);

            itemSet.Bind(_quantityView)
                .For(v => v.IsEditingEnabled)
                .To(vm => vm.IsEditingEnabled);

            itemSet.Bind(_quantityView.UnitsTextView)
                .To(vm => vm.Unit);

            itemSet.Bind(_quantityView.QuantityField)
                .For(v => v.BindText())
                .To(vm => vm.QuantityString);

            // Runs EditingEndedCommand when the quantity field loses focus, giving the view model
            // a point at which typing is finished.
            itemSet.Bind(_quantityView.QuantityField)
                .For(v => v.BindFocusLost())
                .To(vm => vm.EditingEndedCommand);

            // Integer mode follows the view model per item here, whereas the three-field holder
            // fixes it in InitView.
            itemSet.Bind(_quantityView)
                .For(v => v.IsIntegerField)
                .To(vm => vm.IsIntegerUnitsProduct);

            itemSet.Bind(_quantityView.IncreaseButton)
                .To(vm => vm.IncreaseQuantityCommand);

            itemSet.Bind(_quantityView.DecreaseButton)
                .To(vm => vm.DecreaseQuantityCommand);
        }

        protected override void InitView(View itemView)
        {
            base.InitView(itemView);

            // Uses the resource id threeQuantitiesUnitsView, the same id the three-field holder
            // uses for its units editor.
            _quantityView = itemView.FindViewById<Views.Controls.EditQuantityView>(Resource.Id.threeQuantitiesUnitsView);
        }
    }
}
