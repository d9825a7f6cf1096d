/*
 * Binding target that enables or disables every chip in a ChipGroup from a single bool, registered
 * under "ChipGroupEnabled".
 */
using Google.Android.Material.Chip;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.WeakSubscription;
using System;

namespace Assistant.Droid.Bindings;

public class ChipGroupEnabledBinding : MvxConvertingTargetBinding<ChipGroup, bool>
{
    public ChipGroupEnabledBinding(ChipGroup target)
        : base(target)
    {
    }

    public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

    public static void Register(IMvxTargetBindingFactoryRegistry registry)
    {
        Func<ChipGroup, IMvxTargetBinding> func = (chipGroup) => (new ChipGroupEnabledBinding(chipGroup));
        MvxCustomBindingFactory<ChipGroup> factory = new("ChipGroupEnabled", func);
        registry.RegisterFactory(factory);
    }

    protected override void SetValueImpl(ChipGroup target, bool value)
    {
        // A null target skips the update.
        if (target == null)
        {
            return;
        }

        // Only the group's direct children are switched; the ChipGroup's own Enabled state stays
        // as it is. Chips added later keep whatever state they were created with until this
        // binding runs again.
        for (int i = 0; i < target.ChildCount; i++)
        {
            target.GetChildAt(i).Enabled = value;
        }
    }
}
