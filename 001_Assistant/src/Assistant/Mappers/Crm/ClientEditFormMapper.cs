/*
 * Maps the CRM client edit-form response into entities. The status string becomes a
 * CrmResponseStatus, a missing message list becomes empty, and the form's fields and conditions
 * are mapped one by one. Fields carry their selectable values as tag entities. Conditions turn
 * their operator and action strings into enums, with None as the fallback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assistant.Data.Dtos.Crm.ClientForm;
using Assistant.Data.Entities.Crm;
using Assistant.Data.Entities.Crm.ClientForm.Fields;
using Assistant.Data.Enums.ClientForm;

namespace Assistant.Mappers.Crm;

public static class ClientEditFormMapper
{
    public static ClientFormFieldsRootEntity Map(this ClientFieldsDto dto)
    {
        // Only the exact lowercase text "success" gives Success; "error", null, "Success" and any
        // other value give Error.
        return new ClientFormFieldsRootEntity(
            dto.Status switch
                       {
                           "error" => CrmResponseStatus.Error,
                           "success" => CrmResponseStatus.Success,
                           _ => CrmResponseStatus.Error
                       },
            dto.Message ?? Enumerable.Empty<string>().ToList(),
            new ClientFormFieldsEntity(
                dto.Data.Fields.Select(@field => @field.Map()).ToList(),
                dto.Data.Conditions.Select(condition => condition.Map()).ToList()));
    }

    public static ClientFormEditFieldEntity Map(this ClientFormEditFieldDto dto)
    {
        return new ClientFormEditFieldEntity(dto.Type,
                                             dto.Code,
                                             dto.Required,
                                             dto.Label,
                                             dto.Values.Map());
    }

    /// <summary>
    /// A null value list becomes an empty list, so a field without choices still has a usable
    /// Values collection.
    /// </summary>
    private static List<ClientFormTagFieldEntity> Map(this List<ClientFormEditFieldDto.Value> dtos)
    {
        return dtos?.Select(x => x.Map()).ToList() ?? new List<ClientFormTagFieldEntity>();
    }

    private static ClientFormTagFieldEntity Map(this ClientFormEditFieldDto.Value tagDto)
    {
        return new ClientFormTagFieldEntity(tagDto.Id, tagDto.Label);
    }

    private static ClientFormEditConditionEntity Map(this ClientFormFieldConditionDto dto)
    {
        return new ClientFormEditConditionEntity(dto.IfFieldCode,
                                                 dto.IfValue,
                                                 GetConversionOperator(dto.IfValueOperation),
                                                 dto.DoFieldCode,
                                                 GetConversionAction(dto.DoAction));
    }

    private static ClientFormConversionAction GetConversionAction(string action)
    {
        // Matching ignores case, so an action name matches in any letter case; null, empty or
        // unknown names give None.
        return Enum.TryParse<ClientFormConversionAction>(action, true, out var result) ? result : ClientFormConversionAction.None;

    }

    private static ClientFormConversionOperator GetConversionOperator(string operation)
    {
        // Only the literal operators "=" and "!=" are recognized; anything else, such as "==",
        // "<>" or null, gives None.
        return operation switch
               {
                   "=" => ClientFormConversionOperator.Equal,
                   "!=" => ClientFormConversionOperator.NotEqual,
                   _ => ClientFormConversionOperator.None
               };

    }
}
