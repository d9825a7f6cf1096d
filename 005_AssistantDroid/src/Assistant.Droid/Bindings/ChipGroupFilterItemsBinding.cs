/*
 * Fills a ChipGroup with filter chips, reusing the base rebuild logic with the chip_filter layout.
 * SetValueImpl first recomputes a maximum chip width from the screen. CreateChip then caps each
 * chip to that width, ellipsizes long titles in the middle, and shows a white close icon only for
 * selectable items.
 */
using Android.Views;
using Google.Android.Material.Chip;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.WeakSubscription;
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Text;
using Assistant.ViewModel.Abstract.Documents.Filtering.Items;
using RENRILIO.UI.Platforms.Droid.Extensions;

namespace Assistant.Droid.Bindings;

public class ChipGroupFilterItemsBinding : ChipGroupItemsBaseBinding<FilterChipItemViewModel>
{
    private int _chipWidth = -1;

    public ChipGroupFilterItemsBinding(ChipGroup target)
        : base(target)
    {

    }

    public override int ChipLayoutId => Resource.Layout.chip_filter;

    public static void Register(IMvxTargetBindingFactoryRegistry registry)
    {
        Func<ChipGroup, IMvxTargetBinding> func = (chipGroup) => (new ChipGroupFilterItemsBinding(chipGroup));
        MvxCustomBindingFactory<ChipGroup> factory = new("ChipGroupFilterItems", func);
        registry.RegisterFactory(factory);
    }

    protected override void SetValueImpl(ChipGroup target, Dictionary<int, FilterChipItemViewModel> value)
    {
        if (target.Context != null)
        {
            // Must be computed before base.SetValueImpl, because the base creates the chips and
            // each one reads this width.
            _chipWidth = CalculateChipWidth(target.Context);
        }

        base.SetValueImpl(target, value);
    }

    protected override Chip CreateChip(int tag, FilterChipItemViewModel itemViewModel)
    {
        var chip = base.CreateChip(tag, itemViewModel);
        chip.SetMaxWidth(_chipWidth);
        chip.Ellipsize = TextUtils.TruncateAt.Middle;
        chip.CloseIconVisible = itemViewModel.IsSelectable;

        chip.CloseIconTint = Android.Content.Res.ColorStateList.ValueOf(Android.Graphics.Color.Argb(255, 255, 255, 255));

        return chip;
    }

    private int CalculateChipWidth(Context context)
    {
        // Half the display width after subtracting list_margin once; for example, a 1080 px screen
        // with a 48 px margin gives (1080 - 48) / 2 = 516 px per chip.
        return (context.Resources.DisplayMetrics.WidthPixels - Resource.Dimension.list_margin.GetIntDimen()) / 2;
    }
}
