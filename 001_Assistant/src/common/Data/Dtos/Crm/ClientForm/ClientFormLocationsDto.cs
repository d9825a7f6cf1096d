/*
 * Location list response: a CrmRootDto whose payload is a list of ClientFormLocationDto.
 */
using System.Collections.Generic;

namespace Assistant.Data.Dtos.Crm.ClientForm
{
    public class ClientFormLocationsDto : CrmRootDto<List<ClientFormLocationDto>>
    {
    }
}
