/*
 * Concrete chip binding that fills a ChipGroup with plain chip_menu_item chips from a dictionary
 * of ChipItemViewModel. It uses the base class unchanged and is registered in MvvmCross under
 * "ChipGroupItems", the name BindingExtensions.BindChipItems returns.
 */
using Android.Views;
using Google.Android.Material.Chip;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.WeakSubscription;
using System;
using Google.Android.Material.Shape;
using Assistant.ViewModel.Abstract.Documents.Filtering.Items;

namespace Assistant.Droid.Bindings;

public class ChipGroupItemsBinding : ChipGroupItemsBaseBinding<ChipItemViewModel>
{
    public ChipGroupItemsBinding(ChipGroup target)
        : base(target)
    {

    }

    public static void Register(IMvxTargetBindingFactoryRegistry registry)
    {
        Func<ChipGroup, IMvxTargetBinding> func = (chipGroup) => (new ChipGroupItemsBinding(chipGroup));
        MvxCustomBindingFactory<ChipGroup> factory = new("ChipGroupItems", func);
        registry.RegisterFactory(factory);
    }
}
