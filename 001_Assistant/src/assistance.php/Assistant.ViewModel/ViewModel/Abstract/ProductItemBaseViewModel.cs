/*
 * Read-only presentation of a product entity for list items: title, image, price, unit, vendor
 * code, stock state and badges. The product id and name feed the removable base. Texts that depend
 * on language or formatting are re-raised when the language changes.
 */
using Assistant.Collections;
using Assistant.Data.Entities;
using Assistant.Extensions;
using Assistant.Resources;
using RENRILIO.Commands;
using RENRILIO.Localization.Facades;

namespace Assistant.ViewModel.Abstract
{
    public abstract class ProductItemBaseViewModel<TEntity> : ObservableItemViewModel
        where TEntity : IProductEntity
    {
        protected ProductItemBaseViewModel(ILocalizationFacade localizationFacade, TEntity productEntity) 
            : base(localizationFacade, productEntity.ProductId, productEntity.Name)
        {
            Entity = productEntity;
            ProductBadges = new SafeObservableCollection<BadgeItemViewModel>();
            // Badges are built once here from the entity's badge data with the localization
            // facade.
            ProductBadges.ReplaceWith(productEntity.ProductBadges
                .AsEnumerable(localizationFacade));
        }

        public TEntity Entity { get; }

        public string Title => Entity.Name;

        public string ImagePath => Entity.PreviewPicture;

        public virtual decimal? Price => Entity.Price;

        public string CurrencyPerQuantityType =>
            Entity.GoodType.ToFormattedCurrencyPerQuantityType(Entity.UnitEntity);

        public string VendorCode => Entity.VendorCode;

        public string RestQuantityStringPresentation => GetRestQuantityStringPresentation();

        /// <summary>
        /// When rests are ignored the product always counts as in stock; otherwise the entity's own
        /// flag decides.
        /// </summary>
        public bool IsInStock => !Entity.IsRestsIgnored ? Entity.IsInStock : true;

        public virtual string Unit => Entity.UnitEntity.Name;
        
        public SafeObservableCollection<BadgeItemViewModel> ProductBadges { get; }

        public override void OnLanguageChanged()
        {
            base.OnLanguageChanged();
            
            // These three values go through localized strings or formatting, so they are re-raised
            // after a language change.
            RaisePropertyChanged(() => RestQuantityStringPresentation);
            RaisePropertyChanged(() => VendorCode);
            RaisePropertyChanged(() => CurrencyPerQuantityType);
        }

        /// <summary>
        /// Checks run in this order: a null Rest gives an empty string even when rests are ignored.
        /// Ignored rests give the lower-cased in-stock text in parentheses. An out-of-stock product
        /// gives the not-in-stock text. Otherwise the formatted rest and the unit name are
        /// returned, for example a rest of 5 with unit "pcs" gives the formatted 5 followed by "
        /// pcs".
        /// </summary>
        private string GetRestQuantityStringPresentation()
        {
            if (Entity.Rest == null)
                return string.Empty;
            
            // Built before the checks below, but only used in the final branch.
            var restsString = Entity.Rest?.ToFormattedString() + " " + Entity.UnitEntity.Name;

            if (Entity.IsRestsIgnored)
            {
                return $"({Strings.InStockText.ToLowerInvariant()})";
            }

            if (!IsInStock)
            {
                return Strings.NotInStockText;
            }

            return $"{restsString}";
        }
    }
}
