/*
 * Binding named CompoundDrawableTint that tints every compound drawable currently set on a
 * TextView with the bound color.
 */
using Android.Graphics;
using Android.Widget;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Platforms.Android.Binding.Target;

namespace Assistant.Droid.Bindings
{
    public class CompoundDrawableTintTargetBinding : MvxAndroidTargetBinding<TextView, Color>
    {
        public CompoundDrawableTintTargetBinding(TextView target)
            : base(target)
        {
        }

        public static void Register(IMvxTargetBindingFactoryRegistry registry)
        {
            IMvxTargetBinding CreateBinding(TextView textView) => new CompoundDrawableTintTargetBinding(textView);
            var factory = new MvxCustomBindingFactory<TextView>("CompoundDrawableTint", CreateBinding);
            registry.RegisterFactory(factory);
        }

        protected override void SetValueImpl(TextView textView, Color color)
        {
            var drawables = textView.GetCompoundDrawables();
            // GetCompoundDrawables returns four slots (left, top, right, bottom), and empty slots
            // are null, which is why the call is null-conditional. SrcIn keeps each drawable's
            // shape and replaces its colors. Drawables added after the tint are not recolored
            // until the value is set again.
            foreach (var drawable in drawables)
            {
                drawable?.SetColorFilter(new PorterDuffColorFilter(color, PorterDuff.Mode.SrcIn));
            }
        }
    }
}
