/*
 * Two-way binding that links a MaterialButtonToggleGroup to an integer. When the source sets a
 * value, the child at that position is checked. When the user checks a button, the ButtonChecked
 * event sends the value back through FireValueChanged.
 */
using System;
using Google.Android.Material.Button;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Platforms.Android.Binding.Target;
using MvvmCross.Platforms.Android.WeakSubscription;

namespace Assistant.Droid.Bindings
{
    public class MaterialButtonToggleGroupCheckedButtonBinding : MvxConvertingTargetBinding<MaterialButtonToggleGroup, int>
    {
        private IDisposable _buttonCheckedSubscription;
        
        public MaterialButtonToggleGroupCheckedButtonBinding(MaterialButtonToggleGroup target)
            : base(target)
        {
        }

        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        public static void Register(IMvxTargetBindingFactoryRegistry registry)
        {
            IMvxTargetBinding CreateBinding(MaterialButtonToggleGroup materialButtonToggleGroup) => new MaterialButtonToggleGroupCheckedButtonBinding(materialButtonToggleGroup);
            var factory = new MvxCustomBindingFactory<MaterialButtonToggleGroup>("MaterialButtonToggleGroupCheckedButton", CreateBinding);
            registry.RegisterFactory(factory);
        }

        public override void SubscribeToEvents()
        {
            base.SubscribeToEvents();
            // The subscription is weak. Dispose releases its handle.
            _buttonCheckedSubscription = Target.WeakSubscribe<MaterialButtonToggleGroup, MaterialButtonToggleGroup.ButtonCheckedEventArgs>(nameof(Target.ButtonChecked), OnButtonChecked);
        }

        protected override void SetValueImpl(MaterialButtonToggleGroup target, int index)
        {
            if (Target == null)
            {
                return;
            }

            // Values at or beyond ChildCount are ignored; for example, 3 does nothing when the
            // group has three buttons.
            if (index >= Target.ChildCount)
            {
                return;
            }

            var button = Target.GetChildAt(index);
            // The child is looked up by position but checked through its view id.
            Target.Check(button.Id);
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                _buttonCheckedSubscription?.Dispose();
                _buttonCheckedSubscription = null;
            }

            base.Dispose(isDisposing);
        }

        private void OnButtonChecked(object sender, MaterialButtonToggleGroup.ButtonCheckedEventArgs e)
        {
            // P1 carries the checked button's id and P2 says whether it became checked. Uncheck
            // events are ignored, so only the newly checked button's id reaches the source.
            if (e.P2)
            {
                FireValueChanged(e.P1);
            }
        }
    }
}
