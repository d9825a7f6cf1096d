/*
 * Immutable record of one validation outcome. It holds the old and new quantities, the unit and
 * good type they belong to, and the ValidationType, all fixed by the constructor.
 */
using Assistant.Data.Enums;
using Assistant.ViewModel.Product.Validation;

namespace Assistant.Data.Entities.Assortment.Goods.Product
{
    public class ProductValidationResultEntity
    {
        public ProductValidationResultEntity (
            decimal oldValue,
            decimal newValue,
            UnitEntity unit,
            GoodType goodType,
            ValidationType validationType)
        {
            OldValue = oldValue;
            NewValue = newValue;
            Unit = unit;
            GoodType = goodType;
            ValidationType = validationType;
        }

        public UnitEntity Unit { get; }

        public GoodType GoodType { get; }

        public decimal OldValue { get; }
        public decimal NewValue { get; }
        public ValidationType ValidationType { get; }
    }
}
