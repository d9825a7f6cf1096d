/*
 * Item for one product in the validation details list. It keeps the product data from its base
 * class and turns each validation result for that product into a view model specific to the
 * result's type. The results are mapped in input order and collected into a list once, in the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assistant.Collections;
using Assistant.Data.Entities.Assortment.Goods.Product;
using Assistant.ViewModel.Abstract;
using Assistant.ViewModel.Product.Validation;
using RENRILIO.Localization.Facades;

namespace Assistant.ViewModel.Documents.Validating
{
    public class TradeDocumentValidationDetailsItemViewModel : MutableProductItemBaseViewModel
    {
        private List<ValidationResultItemBaseViewModel> _itemsCollection;

        public TradeDocumentValidationDetailsItemViewModel(
            ILocalizationFacade localizationFacade,
            MutableProductEntity mutableProductEntity,
            IEnumerable<ProductValidationResultEntity> validationResultEntities) : base(
            localizationFacade,
            mutableProductEntity)
        {
            // The mapping is lazy because it uses yield. ToList runs it at once, so an unknown
            // ValidationType throws during construction rather than when the list is later read.
            var validationResultViewmodels = GetValidationResultItemViewModels(validationResultEntities);
            ItemsCollection = validationResultViewmodels.ToList();
        }

        public List<ValidationResultItemBaseViewModel> ItemsCollection
        {
            get => _itemsCollection;
            // SetProperty raises the change notification so a bound list refreshes when a new list
            // is assigned.
            set => SetProperty(ref _itemsCollection, value);
        }

        private static IEnumerable<ValidationResultItemBaseViewModel> GetValidationResultItemViewModels(IEnumerable<ProductValidationResultEntity> validationResultEntities)
        {
            foreach (var validationResultEntity in validationResultEntities)
            {
                // Four ValidationType values are handled, and any other throws
                // ArgumentOutOfRangeException. The parameter name in that exception is the text
                // "ValidationType", not the value that failed.
                ValidationResultItemBaseViewModel validationResultItemBaseViewModel = validationResultEntity.ValidationType switch
                {
                    ValidationType.OutOfStock => new OutOfStockValidationResultItemViewModel(validationResultEntity),
                    ValidationType.PriceChanged => new PriceChangedValidationResultItemViewModel(validationResultEntity),
                    ValidationType.QuantityChanged => new QuantityChangedValidationResultItemViewModel(validationResultEntity),
                    ValidationType.IsEkd => new IsEkdValidationResultItemViewModel(validationResultEntity),
                    _ => throw new ArgumentOutOfRangeException(nameof(ValidationType))
                };

                yield return validationResultItemBaseViewModel;
            }
        }
    }
}
