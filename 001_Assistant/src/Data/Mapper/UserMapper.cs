/*
 * Builds user entities from profile DTOs: the user mapping calls the employee mapping, which maps
 * position here and department through another mapper.
 */
using Assistant.Data.Dtos.Organization.Structure;
using Assistant.Data.Dtos.Sys.Profiles;
using Assistant.Data.Entities.Organization;
using Assistant.Data.Entities.User;
using Assistant.Mappers.OnlineOrders.Filtering;

namespace Assistant.Mappers
{
    public static class UserMapper
    {
        public static UserEntity Map(this UserDto dto)
        {
            // An absent employee or market stays null rather than being mapped, while the market
            // id is copied in every case.
            return new UserEntity(dto.Employee?.Map(), dto.MarketId, dto.Market == null ? null : MarketMapper.Map(dto.Market));
        }

        public static EmployeeEntity Map(this EmployeeDto dto)
        {
            return new EmployeeEntity(dto.Id, dto.Name, dto.Surname, dto.Patronymic, dto.Barcode, dto.PhoneNumber, dto.Position?.Map(),
                dto.Department?.Map());
        }

        private static PositionEntity Map(this PositionDto dto) => new(dto.Id, dto.Name);
    }
}
