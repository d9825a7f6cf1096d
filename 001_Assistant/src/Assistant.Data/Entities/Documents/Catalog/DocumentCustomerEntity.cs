/*
 * Immutable name and phone pair; DocumentItemEntity reads it for ClientName and ClientPhone.
 */
namespace Assistant.Data.Entities.Documents.Catalog
{
    public class DocumentCustomerEntity
    {
        public DocumentCustomerEntity(string fullName, string phone)
        {
            FullName = fullName;
            Phone = phone;
        }

        public string Phone { get; }
        public string FullName { get; }
    }
}
