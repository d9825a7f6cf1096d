/*
 * Maps the CRM locations response into a root entity. The status string becomes a
 * CrmResponseStatus, the message is passed through unchanged, and each location in Data is mapped
 * in the order received.
 */
using System.Linq;
using Assistant.Data.Dtos.Crm.ClientForm;
using Assistant.Data.Entities.Crm;
using Assistant.Data.Entities.Crm.ClientForm;

namespace Assistant.Mappers.Crm;

public static class ClientFormLocationsMapper
{
    public static ClientFormLocationsRootEntity Map(this ClientFormLocationsDto dto)
    {
        return new ClientFormLocationsRootEntity(
            dto.Status switch
                       {
                           "error" => CrmResponseStatus.Error,
                           "success" => CrmResponseStatus.Success,
                           _ => CrmResponseStatus.Error
                       },
            dto.Message,
            dto.Data.Select(locationDto => locationDto.Map()).ToList());
    }

    /// <summary>
    /// Each location keeps just its id and label.
    /// </summary>
    private static ClientFormLocationEntity Map(this ClientFormLocationDto dto)
    {
        return new ClientFormLocationEntity(dto.Id, dto.Label);
    }
}
