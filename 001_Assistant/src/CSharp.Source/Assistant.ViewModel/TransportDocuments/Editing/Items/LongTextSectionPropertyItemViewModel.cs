/*
 * Long text variant of the string property item, which the section item picks for string
 * properties longer than 32. It adds no behaviour and passes every argument unchanged to the
 * string item.
 */
using Assistant.Data.Entities.Documents.Services.Metadata;
using RENRILIO.Localization.Facades;
using RENRILIO.Messengers;

namespace Assistant.ViewModel.TransportDocuments.Editing.Items;

public class LongTextSectionPropertyItemViewModel : StringSectionPropertyItemViewModel
{
    public LongTextSectionPropertyItemViewModel(
        SectionPropertyEntity propertyEntity,
        ILocalizationFacade localizationFacade,
        IMessenger messenger,
        List<CategoryConditionEntity> conditions,
        bool ignoreEmptyConditionsBeforeFirstUpdate = false)
        : base(
            propertyEntity: propertyEntity,
            localizationFacade: localizationFacade,
            messenger: messenger,
            conditions: conditions,
            ignoreEmptyConditionsBeforeFirstUpdate: ignoreEmptyConditionsBeforeFirstUpdate)
    {
    }
}
