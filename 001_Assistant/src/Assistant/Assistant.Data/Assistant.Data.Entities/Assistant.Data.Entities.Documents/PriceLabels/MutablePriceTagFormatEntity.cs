/*
 * Holds one price tag format for a product, with a quantity that only AddQuantity changes and
 * announces.
 */
using MvvmCross.ViewModels;

namespace Assistant.Data.Entities.Documents.PriceLabels;

public class MutablePriceTagFormatEntity(long? id, long productId, long? formatTypeId, string name, int quantity)
    : MvxNotifyPropertyChanged, IPriceTagFormatEntity
{
    public long? Id { get; } = id;

    public long ProductId { get; } = productId;

    public long? FormatTypeId { get; } = formatTypeId;

    public string Name { get; } = name;

    public int Quantity { get; private set; } = quantity;

    /// <summary>
    /// Applies a signed delta unless the result would drop below zero. With Quantity 2, adding -3
    /// is ignored silently, and adding -2 leaves 0.
    /// </summary>
    public void AddQuantity(int quantity)
    {
        var result = Quantity + quantity;

        if (result >= 0)
        {
            Quantity = result;
            RaisePropertyChanged(nameof(Quantity));
        }
    }
}
