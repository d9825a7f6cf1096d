/*
 * Cart row that edits one item in two quantities: a decimal field for square metres and an integer
 * field for packs. Each is an EditQuantityView with a text field, plus and minus buttons and a
 * units label. Typed text is bound to the view model, and when a field loses focus the matching
 * editing-ended command runs. The buttons call separate increase and decrease commands for each
 * quantity, and both editors follow one IsEditingEnabled property.
 */
using Android.Runtime;
using Android.Views;
using Assistant.Droid.Views.Controls;
using Assistant.ViewModel.Cart.CartItem;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using RENRILIO.UI.Platforms.Droid.Extensions;
using System.Linq.Expressions;
using Assistant.Droid.ViewHolders.Abstract;
using MvvmCross.Binding.BindingContext;
using Assistant.Droid.Bindings;

namespace Assistant.Droid.ViewHolders.Cart
{
    public class TwoQuantityDimensCartViewHolder : QuantityDimensCartViewHolderBase<TwoQuantityDimensCartItemViewModel>
    {
        private EditQuantityView _quantityDimenView;
        private EditQuantityView _quantityInSquareMetersView;

        public TwoQuantityDimensCartViewHolder(System.IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership) { }

        public TwoQuantityDimensCartViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context) { }

        protected override void InitView(View itemView)
        {
            base.InitView(itemView);
            _quantityInSquareMetersView = itemView.FindViewById<EditQuantityView>(Resource.Id.quantityInSquareMetersView);
            _quantityDimenView = itemView.FindViewById<EditQuantityView>(Resource.Id.quantityDimensView);

            // Square metres accept fractions such as 2.5, while packs accept whole numbers only.
            _quantityInSquareMetersView.IsIntegerField = false;
            _quantityDimenView.IsIntegerField = true;
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<RENRILIO.UI.Platforms.Droid.ViewHolders.BindableViewHolder<TwoQuantityDimensCartItemViewModel>, TwoQuantityDimensCartItemViewModel> bindingSet)
        {
            base.CreateBindingSet(bindingSet);
            // The square-metre field binds to a string property and its label to
            // QuantityDescription, while the packs label shows Unit.
            bindingSet.Bind(_quantityInSquareMetersView.QuantityField).To(vm => vm.QuantityInSquareMetersString);
            // Losing focus runs SquareMetersQuantityEditingEndedCommand, which gives the view
            // model a point to act on the finished entry.
            bindingSet.Bind(_quantityInSquareMetersView.QuantityField).For(v => v.BindFocusLost()).To(vm => vm.SquareMetersQuantityEditingEndedCommand);
            bindingSet.Bind(_quantityInSquareMetersView.IncreaseButton).To(vm => vm.IncreaseSquareMetersCommand);
            bindingSet.Bind(_quantityInSquareMetersView.DecreaseButton).To(vm => vm.DecreaseSquareMetersCommand);
            bindingSet.Bind(_quantityInSquareMetersView.UnitsTextView).To(vm => vm.QuantityDescription);

            bindingSet.Bind(_quantityDimenView.UnitsTextView).To(vm => vm.Unit);
            bindingSet.Bind(_quantityDimenView.QuantityField).To(vm => vm.PacksQuantity);
            bindingSet.Bind(_quantityDimenView.QuantityField).For(v => v.BindFocusLost()).To(vm => vm.PacksQuantityEditingEndedCommand);
            bindingSet.Bind(_quantityDimenView.IncreaseButton).To(vm => vm.IncreaseQuantityCommand);
            bindingSet.Bind(_quantityDimenView.DecreaseButton).To(vm => vm.DecreaseQuantityCommand);

            // Both editors are switched on and off together from one view model flag.
            bindingSet.Bind(_quantityDimenView).For(v => v.IsEditingEnabled).To(vm => vm.IsEditingEnabled);
            bindingSet.Bind(_quantityInSquareMetersView).For(v => v.IsEditingEnabled).To(vm => vm.IsEditingEnabled);
        }
    }
}
