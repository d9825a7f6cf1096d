/*
 * Registers the "BackgroundResource" target binding for any View. An int drawable resource id is
 * passed to SetBackgroundResource. A null value is ignored, and a value of any other type is
 * passed to ThrowThenHandle.
 */
using Android.Views;

using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Platforms.Android.Binding.Target;
using RENRILIO.Extensions;

namespace RENRILIO.UI.Platforms.Droid.Bindings
{
    /// <summary>
    /// Sets background resource (drawable) for target <see cref="View"/>
    /// </summary>
    public class BackgroundResourceBinding : MvxAndroidTargetBinding
    {
        private readonly View view;

        public BackgroundResourceBinding(View view) : base(view)
        {
            this.view = view;
        }

        public static void Register(IMvxTargetBindingFactoryRegistry registry)
        {
            // This name must match the string returned by BindBackgroundResource in the binding
            // extensions.
            registry.RegisterFactory(new MvxCustomBindingFactory<View>(
                "BackgroundResource",
                (view) => new BackgroundResourceBinding(view)));
        }

        public override System.Type TargetValueType => typeof(int);

        protected override void SetValueImpl(object target, object value)
        {
            // Skipping null leaves the previous background unchanged.
            if (value == null || target == null)
                return;

            if (value is int resource)
            {
                view.SetBackgroundResource(resource);
            }
            else
            {
                ExceptionExtensions.ThrowThenHandle<BackgroundResourceBinding>(new System.ArgumentException());
            }
        }
    }
}
