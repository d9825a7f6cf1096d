/*
 * Copies a customer bio DTO, including its bonus card data and balances, into a customer bio
 * entity by position, with no conversion of any value.
 */
using Assistant.Data.Dtos.Customers;
using Assistant.Data.Entities.Customers;

namespace Assistant.Mappers
{
    public static class CustomersMapper
    {
        public static CustomerBioEntity Map(this CustomerBioDto dto)
        {
            return new CustomerBioEntity(dto.Name, dto.Surname, dto.Patronymic, dto.PhoneNumber, dto.BonusCardNumber,
                dto.BonusCardBarcode, dto.BallanceAmountNds, dto.BonusObtainedTotal, dto.BonusObtainedAvailable,
                dto.Expired, dto.IsCardDeleted, dto.CardTypeName);
        }
    }
}
