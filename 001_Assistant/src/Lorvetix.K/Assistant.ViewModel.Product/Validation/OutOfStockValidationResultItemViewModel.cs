/*
 * Validation row for a product now out of stock: the old value is the formatted quantity plus unit
 * name, the new value the localized not-in-stock text; QuantityChanged rows reuse its old-value
 * format.
 */
using Assistant.Data.Entities.Assortment.Goods.Product;
using Assistant.Extensions;
using Assistant.Resources;

namespace Assistant.ViewModel.Product.Validation;

public class OutOfStockValidationResultItemViewModel : ValidationResultItemBaseViewModel
{
    #region Constructor

    public OutOfStockValidationResultItemViewModel(ProductValidationResultEntity validationResultEntity) : base(validationResultEntity)
    {
    }

    #endregion

    #region Properties

    public override string OldValueStingPresentation =>
        ValidationResultEntity.OldValue.ToFormattedString() + " " + ValidationResultEntity.Unit.Name;

    public override string NewValueStingPresentation => Strings.NotInStockText;

    #endregion
}
