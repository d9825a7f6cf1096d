/*
 * Validation row for a price change: both old and new values are price-formatted and followed by a
 * currency-per-quantity label built from the good type and unit, recomputed on each read.
 */
using Assistant.Data.Entities.Assortment.Goods.Product;
using Assistant.Extensions;

namespace Assistant.ViewModel.Product.Validation;

public class PriceChangedValidationResultItemViewModel : ValidationResultItemBaseViewModel
{
    #region Constructor

    public PriceChangedValidationResultItemViewModel(ProductValidationResultEntity validationResultEntity) : base(validationResultEntity)
    {
    }

    #endregion

    #region Properties

    public override string OldValueStingPresentation =>
        ValidationResultEntity.OldValue.ToPriceFormattedString() + " " + CurrencyPerQuantityType;

    public override string NewValueStingPresentation =>
        ValidationResultEntity.NewValue.ToPriceFormattedString() + " " + CurrencyPerQuantityType;

    /// <summary>
    /// One shared suffix so both sides show the same unit label.
    /// </summary>
    private string CurrencyPerQuantityType =>
        ValidationResultEntity.GoodType.ToFormattedCurrencyPerQuantityType(ValidationResultEntity.Unit);

    #endregion
}
