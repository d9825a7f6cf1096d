/*
 * One product property row: its name plus every value joined as "value hint" pairs.
 */
using System.Linq;
using Assistant.Data.Entities.Assortment.Goods;
using Assistant.Extensions;
using RENRILIO.ViewModel;

namespace Assistant.ViewModel.ProductDetails;

public class ProductPropertiesItemViewModel : MvxItemViewModel
{
    public ProductPropertiesItemViewModel(GroupPropertyEntity propertyEntity)
    {
        Name = propertyEntity.Name;
        // For example, values 5 with hint kg and 2 with hint pcs give "5 kg, 2 pcs".
        // ValueOfDefault is given "-" as the fallback.
        Value = string.Join(", ", propertyEntity.PropertyValues
                .Select(p => p.Value + " " + p.Hint))
            .ValueOfDefault("-");
    }

    public string Name { get; }

    public string Value { get; }
}
