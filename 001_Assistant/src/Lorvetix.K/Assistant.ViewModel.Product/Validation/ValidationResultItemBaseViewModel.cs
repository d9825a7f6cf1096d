/*
 * Abstract base for validation result rows: holds the validation result entity given at
 * construction and leaves subclasses to supply the old and new value texts shown for display.
 */
using Assistant.Data.Entities.Assortment.Goods.Product;
using RENRILIO.ViewModel;

namespace Assistant.ViewModel.Product.Validation;

public abstract class ValidationResultItemBaseViewModel : MvxItemViewModel
{
    #region Properties

    protected ProductValidationResultEntity ValidationResultEntity { get; }

    #endregion

    #region Constructor

    protected ValidationResultItemBaseViewModel(ProductValidationResultEntity validationResultEntity)
    {
        ValidationResultEntity = validationResultEntity;
    }

    #endregion

    #region Presentation Properties

    public abstract string OldValueStingPresentation { get; }

    public abstract string NewValueStingPresentation { get; }

    #endregion
}
