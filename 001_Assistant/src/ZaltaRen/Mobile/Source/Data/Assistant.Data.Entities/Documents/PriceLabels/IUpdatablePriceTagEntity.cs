/*
 * Raises an event when price tag properties change.
 */
using System;

namespace Assistant.Data.Entities.Documents.PriceLabels;

public interface IUpdatablePriceTagEntity
{
    event EventHandler PriceTagPropertiesChanged;
}
