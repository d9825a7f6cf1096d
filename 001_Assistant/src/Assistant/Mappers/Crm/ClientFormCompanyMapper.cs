/*
 * Maps the CRM company response into a root entity. The status string becomes a CrmResponseStatus,
 * the message is passed through as received, and the company data keeps only its id, name and
 * Edrpou.
 */
using Assistant.Data.Dtos.Crm.ClientForm;
using Assistant.Data.Entities.Crm;
using Assistant.Data.Entities.Crm.ClientForm;

namespace Assistant.Mappers.Crm;

public static class ClientFormCompanyMapper
{
    public static ClientFormCompanyRootEntity Map(this ClientFormCompanyDto dto)
    {
        // Only the exact text "success" yields Success; "error", null or any other text yields
        // Error.
        return new ClientFormCompanyRootEntity(
            dto.Status switch
                       {
                           "error" => CrmResponseStatus.Error,
                           "success" => CrmResponseStatus.Success,
                           _ => CrmResponseStatus.Error
                       },
            dto.Message,
            dto.Data.Map());
    }

    private static ClientFormCompanyEntity Map(this ClientFormCompanyDataDto dto)
    {
        return new ClientFormCompanyEntity(
            dto.Id,
            dto.Name,
            dto.Edrpou);
    }
}
