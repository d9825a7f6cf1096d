/*
 * Registers the "TextColor" target binding for TextView and applies a bound Android Color to the
 * text. Color is a struct, so a null value fails the type test and goes to ThrowThenHandle instead
 * of being skipped.
 */
using Android.Graphics;
using Android.Widget;

using RENRILIO.Extensions;

using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Platforms.Android.Binding.Target;

using System;

namespace RENRILIO.UI.Platforms.Droid.Bindings
{
    public class TextColorBinding : MvxAndroidTargetBinding
    {
        private readonly TextView textView;

        public TextColorBinding(TextView textView) : base(textView)
        {
            this.textView = textView;
        }

        public static void Register(IMvxTargetBindingFactoryRegistry registry)
        {
            registry.RegisterFactory(new MvxCustomBindingFactory<TextView>(
                "TextColor", textView => new TextColorBinding(textView)));
        }

        public override Type TargetValueType => typeof(Color);

        protected override void SetValueImpl(object target, object value)
        {
            if (value is Color color)
            {
                textView.SetTextColor(color);
            }
            else
            {
                ExceptionExtensions.ThrowThenHandle<TextColorBinding>(new ArgumentException());
            }
        }
    }
}
