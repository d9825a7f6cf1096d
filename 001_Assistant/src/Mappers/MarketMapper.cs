/*
 * Maps market DTOs to market entities, keeping only markets that have coordinates when a list is
 * mapped.
 */
using System.Collections.Generic;
using System.Linq;
using Assistant.Data.Dtos.Organization.Structure;
using Assistant.Data.Entities.User;
using RENRILIO.Extensions;

namespace Assistant.Mappers
{
    public static class MarketMapper
    {
        public static IList<MarketEntity> Map(this IEnumerable<MarketDto> dtos)
        {
            // Markets lacking either longitude or latitude are dropped, so the result can be
            // shorter than the input.
            return dtos.Where(dto => dto.Longitude.HasValue && dto.Latitude.HasValue).Select(dto => dto.Map()).ToList();
        }
        
        public static MarketEntity Map(this MarketDto marketDto)
        {
            // An empty FullName falls back to Name. The ?? 0 on the coordinates matters only when
            // Map is called directly on a single DTO, since the list path has already filtered out
            // null coordinates.
            return new MarketEntity(marketDto.Id, marketDto.FullName.IsEmpty() ? marketDto.Name : marketDto.FullName, 
                marketDto.Address, 
                marketDto.Code,
                marketDto.Longitude??0, 
                marketDto.Latitude??0, marketDto.DistanceToUserLocation, marketDto.CompanyId, marketDto.Prefix);
        }
    }
}
