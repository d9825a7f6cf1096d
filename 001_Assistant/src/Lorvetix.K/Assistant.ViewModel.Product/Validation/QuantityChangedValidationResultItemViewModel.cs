/*
 * Validation row for a quantity change: inherits the out-of-stock old-value text and replaces the
 * new value with the formatted new quantity and unit name.
 */
using Assistant.Data.Entities.Assortment.Goods.Product;
using Assistant.Extensions;

namespace Assistant.ViewModel.Product.Validation;

public class QuantityChangedValidationResultItemViewModel : OutOfStockValidationResultItemViewModel
{
    #region Constructor

    public QuantityChangedValidationResultItemViewModel(ProductValidationResultEntity validationResultEntity) : base(validationResultEntity)
    {
    }

    #endregion

    #region Properties

    public override string NewValueStingPresentation =>
        ValidationResultEntity.NewValue.ToFormattedString() + " " + ValidationResultEntity.Unit.Name;

    #endregion
}
