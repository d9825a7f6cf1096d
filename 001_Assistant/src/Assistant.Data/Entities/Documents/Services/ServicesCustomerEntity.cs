/*
 * A person's three name parts and two phone numbers, with a display string in surname, name,
 * patronymic order.
 */
namespace Assistant.Data.Entities.Documents.Services
{
    public class ServicesCustomerEntity
    {
        public ServicesCustomerEntity(string name, string surname, string patronymic, string phoneNumberFirst, string phoneNumberSecond)
        {
            Name = name;
            Surname = surname;
            Patronymic = patronymic;
            PhoneNumberFirst = phoneNumberFirst;
            PhoneNumberSecond = phoneNumberSecond;
        }

        public string Name { get; }
        public string Surname { get; }
        public string Patronymic { get; }
        public string PhoneNumberFirst { get; }
        public string PhoneNumberSecond { get; }

        /// <summary>
        /// Interpolation turns a null part into empty text but keeps both spaces, e.g. Surname "A",
        /// Name null, Patronymic "C" gives "A  C".
        /// </summary>
        public override string ToString()
        {
            return $"{Surname} {Name} {Patronymic}";
        }
    }
}
