/*
 * A list row for one price tag format that the user counts up or down. It keeps a mutable format
 * entity tied to the parent price tag and a local quantity seeded from that entity. Each step
 * changes the shown count and then passes a delta of +1 or -1 to the owner through the supplied
 * command. The owner never gets the new total. The Quantity setter refreshes both commands so the
 * view can turn decrease off at zero.
 */
using Assistant.Data.Entities.Documents.PriceLabels;
using Assistant.EventArgs;
using Assistant.Extensions;
using RENRILIO.Commands;
using RENRILIO.ViewModel;

namespace Assistant.ViewModel.PriceTags;

public class PriceTagFormatItemViewModel : MvxItemViewModel
{
    private readonly ISafeCommand<SelectedPriceTagFormatQuantityEventArgs> _formatQuantityChangedCommand;
    private int _quantity;

    public PriceTagFormatItemViewModel(MutablePriceTagEntity mutablePriceTagEntity, IPriceTagFormatEntity priceTagFormatEntity, ISafeCommand<SelectedPriceTagFormatQuantityEventArgs> formatQuantityChangedCommand)
    {
        _formatQuantityChangedCommand = formatQuantityChangedCommand;
        PriceTagEntity = mutablePriceTagEntity;
        // The format is converted with ToMutable against the parent tag, and the starting count is
        // then read from the converted entity rather than from the input.
        Entity = priceTagFormatEntity.ToMutable(PriceTagEntity);
        _quantity = Entity.Quantity;

        IncreaseCountCommand = new SafeCommand(IncreaseCount);
        DecreaseCountCommand = new SafeCommand(DecreaseCount, CanDecreaseCount);
    }

    public MutablePriceTagFormatEntity Entity { get; }

    public MutablePriceTagEntity PriceTagEntity { get; }

    public string Name => Entity.Name;

    public int Quantity
    {
        get => _quantity;
        // The setter is private, so the count changes only through the two commands below, and
        // each change re-evaluates their CanExecute.
        private set
        {
            SetProperty(ref _quantity, value);
            AfterQuantityChange();
        }
    }

    public ISafeCommand IncreaseCountCommand { get; }

    public ISafeCommand DecreaseCountCommand { get; }

    private void AfterQuantityChange()
    {
        IncreaseCountCommand?.RaiseCanExecuteChanged();
        DecreaseCountCommand?.RaiseCanExecuteChanged();
    }

    private bool CanDecreaseCount() => Quantity > 0;

    private void IncreaseCount()
    {
        Quantity++;
        // The owner receives a delta and not the total: from 2 the count becomes 3 and the args
        // carry +1.
        SelectedPriceTagFormatQuantityEventArgs eventArgs = new(Entity, 1);
        _formatQuantityChangedCommand.Execute(eventArgs);
    }

    private void DecreaseCount()
    {
        // When invoked through its command, this runs only while CanDecreaseCount holds, so the
        // count stops at 0 and the owner receives -1 only for real steps.
        Quantity--;
        SelectedPriceTagFormatQuantityEventArgs eventArgs = new(Entity, -1);
        _formatQuantityChangedCommand.Execute(eventArgs);
    }
}
