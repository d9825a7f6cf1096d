// Stand-in for MvvmCross.Plugin.Color's Android part (MvvmCross.Plugin.Color.Platforms.Android,
// .Platforms.Android.Binding, .Platforms.Android.BindingTargets): System.Drawing.Color to Android colour, the native
// colour used by the colour converters, and the BackgroundColor/TextColor targets with their BindXxx() names.
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Platforms.Android.Binding.Target;
using MvvmCross.Plugin.Color.Platforms.Android.BindingTargets;

namespace MvvmCross.Plugin.Color.Platforms.Android
{
    public static class MvxAndroidColorExtensions
    {
        public static global::Android.Graphics.Color ToNative(this System.Drawing.Color color) => new(color.ToArgb());

        public static global::Android.Graphics.Color ToAndroidColor(this System.Drawing.Color color) => color.ToNative();

        /// <summary>An Android colour from a bound value: an Android colour, a System.Drawing.Color or an ARGB int.</summary>
        public static global::Android.Graphics.Color? ToAndroidColor(object? value) => value switch
        {
            global::Android.Graphics.Color color => color,
            System.Drawing.Color color => color.ToNative(),
            int argb => new global::Android.Graphics.Color(argb),
            _ => null
        };
    }

    /// <summary>Makes the colour converters return Android colours.</summary>
    public class MvxAndroidColor : IMvxNativeColor
    {
        public object ToNative(System.Drawing.Color color) => color.ToNative();
    }

    public static class MvxColorBindings
    {
        public const string BackgroundColor = "BackgroundColor";
        public const string TextColor = "TextColor";

        public static void Register(IMvxTargetBindingFactoryRegistry registry)
        {
            registry.RegisterFactory(new MvxCustomBindingFactory<View>(BackgroundColor, view => new MvxViewBackgroundColorBinding(view)));
            registry.RegisterFactory(new MvxCustomBindingFactory<TextView>(TextColor, view => new MvxTextViewTextColorBinding(view)));
        }
    }
}

namespace MvvmCross.Plugin.Color.Platforms.Android.Binding
{
    public static class MvxColorPropertyBindingExtensions
    {
        public static string BindBackgroundColor(this View view) => MvxColorBindings.BackgroundColor;

        public static string BindTextColor(this TextView textView) => MvxColorBindings.TextColor;
    }
}

namespace MvvmCross.Plugin.Color.Platforms.Android.BindingTargets
{
    /// <summary>Base of the colour targets: a bound colour (see <see cref="MvxAndroidColorExtensions.ToAndroidColor(object)"/>)
    /// is applied to the target; a value that is no colour leaves the target as it is.</summary>
    public abstract class MvxAndroidColorTargetBinding : MvxAndroidTargetBinding
    {
        protected MvxAndroidColorTargetBinding(object target)
            : base(target)
        {
        }

        public override Type TargetValueType => typeof(global::Android.Graphics.Color);

        protected override void SetValueImpl(object target, object? value)
        {
            if (MvxAndroidColorExtensions.ToAndroidColor(value) is { } color)
                SetColor(target, color);
        }

        protected abstract void SetColor(object target, global::Android.Graphics.Color color);
    }

    public class MvxViewBackgroundColorBinding : MvxAndroidColorTargetBinding
    {
        public MvxViewBackgroundColorBinding(View target)
            : base(target)
        {
        }

        protected override void SetColor(object target, global::Android.Graphics.Color color) => ((View)target).SetBackgroundColor(color);
    }

    public class MvxTextViewTextColorBinding : MvxAndroidColorTargetBinding
    {
        public MvxTextViewTextColorBinding(TextView target)
            : base(target)
        {
        }

        protected override void SetColor(object target, global::Android.Graphics.Color color) => ((TextView)target).SetTextColor(color);
    }
}
