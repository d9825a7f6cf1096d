/*
 * Converts an access-check DTO into its entity form.
 */
using Assistant.Data.Dtos.Documents;
using Assistant.Data.Dtos.Sys.Access;
using Assistant.Data.Entities;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Data.Enums.CheckAccess;

namespace Assistant.Mappers
{
    public static class AccessAvailabilityMapper
    {
        public static AccessAvailabilityEntity Map(this AccessAvailabilityDto accessAvailabilityDto)
        {
            // Any status other than Allow becomes false, so every non-Allow status reads as not
            // allowed, while reason and message pass through unchanged.
            return new AccessAvailabilityEntity(accessAvailabilityDto.Status == CheckAccessStatus.Allow,
                accessAvailabilityDto.Reason,
                accessAvailabilityDto.Message);
        }
    }
}
