/*
 * Maps the CRM client-form response into a ClientFormRootEntity holding the response status, the
 * message list and a ClientFormEntity built from the client record. Along the way it parses the
 * birth date text, turns integer yes/no flags into nullable booleans, maps custom fields through
 * the private list overload, and flattens the expert into an id and a name. Absent parts get
 * defaults: a missing message list becomes empty, missing fields become an empty list, and a
 * missing expert gives a null id and name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Assistant.Data.Dtos.Crm.ClientForm;
using Assistant.Data.Entities.Crm;
using Assistant.Data.Entities.Crm.ClientForm;
using Assistant.Data.Entities.Crm.ClientForm.Fields;

namespace Assistant.Mappers.Crm;

public static class ClientFormMapper
{
    public static ClientFormRootEntity Map(this ClientFormDto clientFormDto)
    {
        // The birth date must match dd.MM.yyyy exactly: "05.03.1990" becomes 5 March 1990, while
        // "5.3.1990", "1990-03-05", empty or null text leave it null.
        DateTime? birthDate = null;
        if (DateTime.TryParseExact(clientFormDto.Data.Client.BirthDate,
                                   "dd.MM.yyyy",
                                   CultureInfo.InvariantCulture,
                                   DateTimeStyles.None,
                                   out var result))
        {
            birthDate = result.Date;
        }

        // HasCar, HasChildren and IsLpMember arrive as nullable integers. A value of 1 maps to
        // true, any other number such as 0 or 2 maps to false, and a missing value stays null,
        // which keeps "unknown" apart from "no". Fields is checked for null here because the list
        // overload loops over it with foreach.
        var clientFormEntity = new ClientFormEntity(clientFormDto.Data.CanAdd,
                                                    clientFormDto.Data.CanEdit,
                                                    clientFormDto.Data.FormId,
                                                    clientFormDto.Data.Client.Name,
                                                    clientFormDto.Data.Client.LastName,
                                                    clientFormDto.Data.Client.SecondName,
                                                    birthDate,
                                                    clientFormDto.Data.Client.PhoneWork,
                                                    clientFormDto.Data.Client.EmailWork,
                                                    clientFormDto.Data.Client.HasCar.HasValue
                                                        ? clientFormDto.Data.Client.HasCar == 1
                                                        : null,
                                                    clientFormDto.Data.Client.HasChildren.HasValue
                                                        ? clientFormDto.Data.Client.HasChildren == 1
                                                        : null,
                                                    clientFormDto.Data.Client.Gender,
                                                    clientFormDto.Data.Client.IsLpMember.HasValue
                                                        ? clientFormDto.Data.Client.IsLpMember == 1
                                                        : null,
                                                    clientFormDto.Data.Client.LpType,
                                                    clientFormDto.Data.Fields == null
                                                        ? Enumerable.Empty<ClientFormFieldEntity>().ToList()
                                                        : clientFormDto.Data.Fields.Map(),
                                                    clientFormDto.Data.Client.Expert?.PotamusId,
                                                    clientFormDto.Data.Client.Expert?.Name);

        // Only "success" gives Success; "error", null or any other status gives Error.
        return new ClientFormRootEntity(
            clientFormDto.Status switch
                       {
                           "error" => CrmResponseStatus.Error,
                           "success" => CrmResponseStatus.Success,
                           _ => CrmResponseStatus.Error
                       },
            clientFormDto.Message ?? Enumerable.Empty<string>().ToList(),
            clientFormEntity
        );
    }

    /// <summary>
    /// A field's text and id depend on its value. A ClientFormEditFieldDto.Value gives its Label
    /// and Id. Any other value gives its ToString() text and id -1, and a null value gives null
    /// text and id -1.
    /// </summary>
    private static List<ClientFormFieldEntity> Map(this IEnumerable<ClientFormFieldDto> fields)
    {
        var result = new List<ClientFormFieldEntity>();

        foreach (var field in fields)
        {
            result.Add(
                new ClientFormFieldEntity(
                    field.Type,
                    field.Code,
                    field.Required,
                    field.Label,
                    field.Value is ClientFormEditFieldDto.Value v ? v.Label : field.Value?.ToString(),
                    field.Value is ClientFormEditFieldDto.Value quickActionDto ? quickActionDto.Id : -1)
            );
        }

        return result;
    }
}
