/*
 * Custom binding named CompoundDrawableStart. It sets a TextView's start compound drawable from a
 * resource id and removes any top, end or bottom drawable at the same time.
 */
using System;
using Android.Widget;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;

namespace Assistant.Droid.Bindings
{
    using MvvmCross.Platforms.Android.Binding.Target;

    public class CompoundDrawableStartBinding : MvxAndroidTargetBinding
    {
        public CompoundDrawableStartBinding(TextView textView)
            : base(textView)
        {
        }

        public override Type TargetValueType => typeof(int);

        public static void Register(IMvxTargetBindingFactoryRegistry registry)
        {
            IMvxTargetBinding CreateBinding(TextView textView) => new CompoundDrawableStartBinding(textView);
            var factory = new MvxCustomBindingFactory<TextView>("CompoundDrawableStart", CreateBinding);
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
                // Only positive ids are applied. Null, non-int or non-positive values leave the
                // current drawables as they are, so this binding cannot clear the icon.
                if (intValue > 0)
                {
                    if (target is TextView textView)
                    {
                        // With intrinsic bounds, the drawable is sized to its own dimensions.
                        textView.SetCompoundDrawablesRelativeWithIntrinsicBounds(intValue, 0, 0, 0);
                    }
                }
            }
        }
    }
}
