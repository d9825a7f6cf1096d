/*
 * Displays a cart item whose amount can be edited in three linked editors: square meters, packs
 * and units. InitView finds the three EditQuantityView controls and fixes their input modes.
 * CreateBindingSet then gives each editor its own label, value, focus-lost command and plus/minus
 * commands. All three editors share the single IsEditingEnabled flag. As in the other holders,
 * InitView has to run before CreateBindingSet, because the bindings dereference these fields.
 */
using System;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Assistant.Droid.Bindings;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.Droid.Views.Controls;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Assistant.Droid.ViewHolders.Cart
{
    [Register(nameof(ThreeQuantityDimensCartViewHolder))]
    public class ThreeQuantityDimensCartViewHolder : QuantityDimensCartViewHolderBase<Assistant.ViewModel.Cart.CartItem.ThreeQuantityDimensCartItemViewModel>
    {
        /// <summary>
        /// Null until InitView assigns it; the same applies to the two fields below.
        /// </summary>
        private EditQuantityView _quantitySquareMetersView;
        private EditQuantityView _quantityPacksView;
        private EditQuantityView _quantityUnitsView;

        public ThreeQuantityDimensCartViewHolder(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership)
        {
        }

        public ThreeQuantityDimensCartViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
        }

        protected override void InitView(View itemView)
        {
            base.InitView(itemView);

            _quantitySquareMetersView = itemView.FindViewById<EditQuantityView>(Resource.Id.threeQuantitiesMetersView);
            _quantityPacksView = itemView.FindViewById<EditQuantityView>(Resource.Id.threeQuantitiesPacksView);
            _quantityUnitsView = itemView.FindViewById<EditQuantityView>(Resource.Id.threeQuantitiesUnitsView);

            // The input modes are set once per holder and are never bound, so square meters always
            // accept fractional input while packs and units accept whole numbers only, whichever
            // item the holder is reused for.
            _quantitySquareMetersView.IsIntegerField = false;
            _quantityPacksView.IsIntegerField = true;
            _quantityUnitsView.IsIntegerField = true;
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<Assistant.ViewModel.Cart.CartItem.ThreeQuantityDimensCartItemViewModel>, Assistant.ViewModel.Cart.CartItem.ThreeQuantityDimensCartItemViewModel> bindingSet)
        {
            base.CreateBindingSet(bindingSet);

            #region Square Meters

            bindingSet.Bind(_quantitySquareMetersView.UnitsTextView)
                .To(vm => vm.SquareMetersDescription);

            // No For(...) is given, so the binding goes to the field's default target property
            // rather than through the BindText extension the single-quantity holder uses.
            bindingSet.Bind(_quantitySquareMetersView.QuantityField)
                .To(vm => vm.SquareMetersQuantity);

            // Each editor gets its own editing-ended command, so the view model can tell which of
            // the three amounts was just typed.
            bindingSet.Bind(_quantitySquareMetersView.QuantityField)
                .For(v => v.BindFocusLost())
                .To(vm => vm.SquareMetersQuantityEditingEndedCommand);

            // The square-meter buttons use the generic IncreaseQuantityCommand and
            // DecreaseQuantityCommand, while packs and units have dedicated commands.
            bindingSet.Bind(_quantitySquareMetersView.IncreaseButton)
                .To(vm => vm.IncreaseQuantityCommand);

            bindingSet.Bind(_quantitySquareMetersView.DecreaseButton)
                .To(vm => vm.DecreaseQuantityCommand);

            #endregion

            #region Packs

            bindingSet.Bind(_quantityPacksView.UnitsTextView)
                .To(vm => vm.PacksDescription);

            bindingSet.Bind(_quantityPacksView.IncreaseButton)
                .To(vm => vm.IncreasePacksCommand);

            bindingSet.Bind(_quantityPacksView.DecreaseButton)
                .To(vm => vm.DecreasePacksCommand);

            bindingSet.Bind(_quantityPacksView.QuantityField)
                .To(vm => vm.PacksQuantity);

            bindingSet.Bind(_quantityPacksView.QuantityField)
                .For(v => v.BindFocusLost())
                .To(vm => vm.PacksQuantityEditingEndedCommand);

            #endregion

            #region Units

            bindingSet.Bind(_quantityUnitsView.QuantityField)
                .To(vm => vm.UnitsQuantity);

            bindingSet.Bind(_quantityUnitsView.QuantityField)
                .For(v => v.BindFocusLost())
                .To(vm => vm.UnitsQuantityEditingEndedCommand);

            bindingSet.Bind(_quantityUnitsView.IncreaseButton)
                .To(vm => vm.IncreaseUnitsCommand);

            bindingSet.Bind(_quantityUnitsView.DecreaseButton)
                .To(vm => vm.DecreaseUnitsCommand);

            bindingSet.Bind(_quantityUnitsView.UnitsTextView)
                .To(vm => vm.UnitsDescription);

            #endregion

            // The same view-model flag is bound to all three editors, so editing is switched on or
            // off for the whole item at once.
            bindingSet.Bind(_quantitySquareMetersView)
                .For(v => v.IsEditingEnabled)
                .To(vm => vm.IsEditingEnabled);

            bindingSet.Bind(_quantityPacksView)
                .For(v => v.IsEditingEnabled)
                .To(vm => vm.IsEditingEnabled);

            bindingSet.Bind(_quantityUnitsView)
                .For(v => v.IsEditingEnabled)
                .To(vm => vm.IsEditingEnabled);
        }
    }
}
