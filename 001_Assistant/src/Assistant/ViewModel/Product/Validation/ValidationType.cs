/*
 * Combinable validation flags; for example, OutOfStock | PriceChanged gives 1 | 4 = 5.
 */
using System;

namespace Assistant.ViewModel.Product.Validation;

[Flags]
public enum ValidationType
{
    None = 0,

    OutOfStock = 1 << 0,

    QuantityChanged = 1 << 1,

    PriceChanged = 1 << 2,

    IsEkd = 1 << 3
}
