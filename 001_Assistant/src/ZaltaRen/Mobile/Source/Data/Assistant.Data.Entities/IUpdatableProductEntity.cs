/*
 * Product that can take new values from a ProductEntity and signals the change through an event.
 */
using System;
using Assistant.Data.Entities.Assortment.Goods.Product;

namespace Assistant.Data.Entities;

public interface IUpdatableProductEntity : IProductEntity
{
    event EventHandler ProductPropertiesChanged;

    void UpdateProductProperties(ProductEntity entity);
}
