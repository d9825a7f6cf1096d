/*
 * Immutable customer profile holding name parts, a phone, the bonus card number and barcode, a
 * card type name, and the bonus figures. The three amounts are stored as double rather than
 * decimal, so they carry binary floating-point rounding. Expired is a non-nullable DateTimeOffset
 * and always holds a moment. IsCardDeleted is a separate flag that nothing here derives from
 * Expired. The constructor copies all twelve arguments unchanged.
 */
using System;

namespace Assistant.Data.Entities.Customers
{
    public class CustomerBioEntity
    {
        public CustomerBioEntity(
            string name,
            string surname,
            string patronymic,
            string phoneNumber,
            string bonusCardNumber,
            string bonusCardBarcode,
            double ballanceAmountNds,
            double bonusObtainedTotal,
            double bonusObtainedAvailable,
            DateTimeOffset expired,
            bool isCardDeleted,
            string cardTypeName)
        {
            Name = name;
            Surname = surname;
            Patronymic = patronymic;
            PhoneNumber = phoneNumber;
            BonusCardNumber = bonusCardNumber;
            BonusCardBarcode = bonusCardBarcode;
            BallanceAmountNds = ballanceAmountNds;
            BonusObtainedTotal = bonusObtainedTotal;
            BonusObtainedAvailable = bonusObtainedAvailable;
            Expired = expired;
            IsCardDeleted = isCardDeleted;
            CardTypeName = cardTypeName;
        }

        public string Name { get; }

        public string Surname { get; }

        public string Patronymic { get; }

        public string PhoneNumber { get; }

        public string BonusCardNumber { get; }

        public string BonusCardBarcode { get; }

        public double BallanceAmountNds { get; }

        public double BonusObtainedTotal { get; }
        
        public double BonusObtainedAvailable { get; }

        public DateTimeOffset Expired { get; }

        public bool IsCardDeleted { get; }

        public string CardTypeName { get; }
    }
}
