/*
 * Custom MvvmCross binding named CompoundDrawableEnd. It takes a drawable resource id and places
 * that drawable at the end side of a TextView, clearing the other three compound drawables.
 */
using System;
using Android.Widget;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Platforms.Android.Binding.Target;

namespace Assistant.Droid.Bindings
{
    public class CompoundDrawableEndBinding : MvxAndroidTargetBinding
    {
        public CompoundDrawableEndBinding(TextView textView)
            : base(textView)
        {
        }

        public override Type TargetValueType => typeof(int);

        public static void Register(IMvxTargetBindingFactoryRegistry registry)
        {
            IMvxTargetBinding CreateBinding(TextView textView) => new CompoundDrawableEndBinding(textView);
            var factory = new MvxCustomBindingFactory<TextView>("CompoundDrawableEnd", CreateBinding);
            registry.RegisterFactory(factory);
        }

        protected override void SetValueImpl(object target, object value)
        {
            if (value == null || target == null)
            {
                return;
            }

            if (value is int intValue)
            {
                // Ids of zero or below are ignored, so binding 0 does not remove an existing end
                // drawable. Values that are not ints are dropped as well.
                if (target is TextView textView && intValue > 0)
                {
                    // The relative variant works in start/end terms, so the icon switches sides in
                    // right-to-left layouts.
                    textView.SetCompoundDrawablesRelativeWithIntrinsicBounds(0, 0, intValue, 0);
                }
            }
        }
    }
}
