/*
 * Product item view model over a mutable product entity. It subscribes weakly to the entity's
 * ProductPropertiesChanged event, and on each event it recalculates derived fields and then
 * re-raises all properties. Dispose ends the subscription.
 */
using Assistant.Data.Entities.Assortment.Goods.Product;
using RENRILIO.Localization.Facades;
using MvvmCross.WeakSubscription;

namespace Assistant.ViewModel.Abstract
{
    public abstract class MutableProductItemBaseViewModel : ProductItemBaseViewModel<MutableProductEntity>, IDisposable
    {
        private readonly IDisposable _productPropertiesChangedSubscription;

        protected MutableProductItemBaseViewModel(ILocalizationFacade localizationFacade, MutableProductEntity mutableProductEntity) 
            : base(localizationFacade, mutableProductEntity)
        {
            // A weak subscription means the entity does not hold this view model alive. The
            // returned token is kept so Dispose can stop the callbacks.
            _productPropertiesChangedSubscription =
                Entity.WeakSubscribe(nameof(Entity.ProductPropertiesChanged), OnProductPropertiesChanged);
        }

        public decimal? Quantity
        {
            get => Entity.Quantity;
            // Clearing the quantity (null) stores 1 on the entity.
            set => Entity.SetQuantity(value ?? 1);
        }

        public void Dispose()
        {
            _productPropertiesChangedSubscription.Dispose();
        }

        protected virtual void CalculateFieldsBasedOnQuantity() { }

        private void OnProductPropertiesChanged(object? sender, System.EventArgs e)
        {
            // Derived fields are recalculated before the change notification, so bindings read the
            // new values.
            CalculateFieldsBasedOnQuantity();
            RaiseAllPropertiesChanged();
        }
    }
}
