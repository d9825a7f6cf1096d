/*
 * Binding target that shows or hides a Material BadgeDrawable from a bool. It is registered as
 * "BadgeDrawableVisible", the name BindingExtensions.BindVisible returns.
 */
using Google.Android.Material.Badge;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.WeakSubscription;

namespace Assistant.Droid.Bindings;

public class BadgeDrawableVisibleBinding : MvxConvertingTargetBinding<BadgeDrawable, bool>
{
    public BadgeDrawableVisibleBinding(BadgeDrawable target)
        : base(target)
    {

    }

    public static void Register(IMvxTargetBindingFactoryRegistry registry)
    {
        // The factory builds a new binding for each BadgeDrawable bound under this name.
        registry.RegisterFactory(new MvxCustomBindingFactory<BadgeDrawable>("BadgeDrawableVisible", (badgeDrawable) => new BadgeDrawableVisibleBinding(badgeDrawable)));
    }

    protected override void SetValueImpl(BadgeDrawable target, bool value)
    {
        // A null target turns the update into a no-op.
        if (target != null)
        {
            target.SetVisible(value);
        }
    }
}
