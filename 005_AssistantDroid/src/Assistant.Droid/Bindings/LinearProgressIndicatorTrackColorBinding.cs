/*
 * Binding that sets a Material LinearProgressIndicator's track color from a bound Color. It
 * registers under the name BackgroundTint for LinearProgressIndicator targets, so a BackgroundTint
 * binding on such a view changes the track color.
 */
using Android.Graphics;
using Google.Android.Material.ProgressIndicator;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Platforms.Android.Binding.Target;

namespace Assistant.Droid.Bindings
{
    public class LinearProgressIndicatorTrackColorBinding : MvxAndroidTargetBinding<LinearProgressIndicator, Color>
    {
        public LinearProgressIndicatorTrackColorBinding(LinearProgressIndicator target)
            : base(target)
        {
        }

        public static void Register(IMvxTargetBindingFactoryRegistry registry)
        {
            IMvxTargetBinding CreateBinding(LinearProgressIndicator view) => new LinearProgressIndicatorTrackColorBinding(view);
            var factory = new MvxCustomBindingFactory<LinearProgressIndicator>("BackgroundTint", CreateBinding);
            registry.RegisterFactory(factory);
        }

        protected override void SetValueImpl(LinearProgressIndicator target, Color value)
        {
            // ToArgb packs the color into the ARGB integer that TrackColor takes.
            target.TrackColor = value.ToArgb();
        }
    }
}
