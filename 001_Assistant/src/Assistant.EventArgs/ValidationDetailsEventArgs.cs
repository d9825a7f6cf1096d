/*
 * Carries a title, a description, per-key lists of product validation results and the products
 * they concern. The products can be passed either as concrete MutableProductEntity items or as
 * interface-typed ones.
 */
using System.Collections.Generic;
using System.Linq;
using Assistant.Data.Entities;
using Assistant.Data.Entities.Assortment.Goods.Product;

namespace Assistant.EventArgs
{
    public class ValidationDetailsEventArgs
    {
        public ValidationDetailsEventArgs(string title, string description, IDictionary<long, IList<ProductValidationResultEntity>> validationResult, IList<MutableProductEntity> mutableProductEntities)
        {
            ValidationResult = validationResult;
            MutableProductEntities = mutableProductEntities;
            Title = title;
            Description = description;
        }

        /// <summary>
        /// Casts each product to MutableProductEntity and copies them into a new list during
        /// construction. An element of another type makes the cast throw InvalidCastException here,
        /// and a null sequence yields a null list.
        /// </summary>
        public ValidationDetailsEventArgs(string title, string description, IDictionary<long, IList<ProductValidationResultEntity>> validationResult, IEnumerable<IMutableProductEntity> productEntities) :
            this(title, description, validationResult, productEntities?.Cast<MutableProductEntity>().ToList())
        {
        }

        public string Title { get; }

        public string Description { get; }

        public IList<MutableProductEntity> MutableProductEntities { get; }

        public IDictionary<long, IList<ProductValidationResultEntity>> ValidationResult { get; }
    }
}
