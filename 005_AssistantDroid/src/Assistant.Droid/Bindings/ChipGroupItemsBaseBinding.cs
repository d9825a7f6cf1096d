/*
 * Shared logic for bindings that turn a dictionary of chip item view models into the chips of a
 * ChipGroup. Each new value discards the previous chips and click subscriptions and builds fresh
 * chips in dictionary order. A chip click executes the item's ItemSelectedCommand with that item's
 * dictionary key. Subclasses choose the layout through ChipLayoutId and can decorate chips by
 * overriding CreateChip.
 */
using Android.Views;
using Google.Android.Material.Chip;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.WeakSubscription;
using System.Collections.Generic;
using System.Linq;
using Google.Android.Material.Shape;
using Assistant.ViewModel.Abstract.Documents.Filtering.Items;
using RENRILIO.Extensions;
using RENRILIO.UI.Platforms.Droid.Extensions;

namespace Assistant.Droid.Bindings;

public abstract class ChipGroupItemsBaseBinding<T> : MvxConvertingTargetBinding<ChipGroup, Dictionary<int, T>>
    where T : ChipItemViewModel
{
    /// <summary>
    /// Holds strong references to the click handlers, because the weak subscriptions alone would
    /// not keep them alive, and a collected handler stops reacting to clicks.
    /// </summary>
    List<MvxWeakEventSubscription<Chip>> _chipClickSubscriptions = new();
    List<System.EventHandler> _chipClickHandlers = new();

    protected ChipGroupItemsBaseBinding(ChipGroup target)
        : base(target)
    {

    }

    public virtual int ChipLayoutId => Resource.Layout.chip_menu_item;

    protected override void SetValueImpl(ChipGroup target, Dictionary<int, T> value)
    {
        _chipClickSubscriptions.Clear();
        _chipClickHandlers.Clear();
        target.RemoveAllViews();

        if (!value.IsEmpty())
        {
            var chips = value.Select(pair => CreateChip(pair.Key, pair.Value));
            
            foreach (var chip in chips)
            {
                target.AddView(chip);
            }
        }
    }

    protected virtual Chip CreateChip(int index, T itemViewModel)
    {
        var chip = (Chip)LayoutInflater.FromContext(Target.Context).Inflate(ChipLayoutId, null);

        chip.Text = itemViewModel.Title;
        chip.ShapeAppearanceModel = new ShapeAppearanceModel().WithCornerSize(7.ToDp());
        chip.Checked = itemViewModel.IsSelected;

        System.EventHandler handler = delegate
        {
            // Executes with the dictionary key, not the chip's position in the group; a null
            // command makes the click a no-op.
            itemViewModel.ItemSelectedCommand?.Execute(index);
        };
        _chipClickHandlers.Add(handler);
        _chipClickSubscriptions.Add(chip.WeakSubscribe(nameof(chip.Click), handler));

        return chip;
    }
}
