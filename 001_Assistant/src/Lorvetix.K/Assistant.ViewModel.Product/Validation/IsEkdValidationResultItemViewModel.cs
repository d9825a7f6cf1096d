/*
 * Validation row for a product flagged IsEkd: the old value shows as a formatted quantity followed
 * by the unit name, and the new value is a fixed localized text.
 */
using Assistant.Data.Entities.Assortment.Goods.Product;
using Assistant.Extensions;
using Assistant.Resources;

namespace Assistant.ViewModel.Product.Validation;

public class IsEkdValidationResultItemViewModel : ValidationResultItemBaseViewModel
{
    #region Constructor

    public IsEkdValidationResultItemViewModel(ProductValidationResultEntity validationResultEntity) : base(validationResultEntity)
    {
    }

    #endregion

    #region Properties

    public override string OldValueStingPresentation =>
        ValidationResultEntity.OldValue.ToFormattedString() + " " + ValidationResultEntity.Unit.Name;

    public override string NewValueStingPresentation => Strings.IsEkdText;

    #endregion
}
