/*
 * Document list item built from fourteen constructor values. Identity, author, department, type
 * and creation data are fixed, while the amounts, customer, state and Agent can be replaced later.
 * Through IClientInfoEntity it exposes ClientName and ClientPhone, both read from DocumentCustomer
 * with null propagation, so a missing customer yields null rather than an exception. Agent is not
 * a constructor argument and starts null. The class raises no change notifications, so setting a
 * property does not by itself update bound views.
 */
using System;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Data.Enums.Catalog;

namespace Assistant.Data.Entities.Documents.Catalog
{
    public class DocumentItemEntity<TActionType> : IDocumentItemEntity<TActionType>, IClientInfoEntity 
        where TActionType : struct
    {
        public DocumentItemEntity(long id,
            string name,
            long number,
            string basis,
            decimal amount,
            decimal amountNds,
            long? departmentId,
            string departmentName,
            long? authorId,
            string authorName,
            DateTimeOffset dateOfCreation,
            DocumentType type,
            DocumentCustomerEntity documentCustomer,
            DocumentStateEntity<TActionType> documentState)
        {
            Id = id;
            Name = name;
            Number = number;
            Basis = basis;
            Amount = amount;
            AmountNds = amountNds;
            DepartmentId = departmentId;
            DepartmentName = departmentName;
            AuthorId = authorId;
            AuthorName = authorName;
            DateOfCreation = dateOfCreation;
            Type = type;
            DocumentCustomer = documentCustomer;
            DocumentState = documentState;
        }

        public long Id { get; }
        public string Name { get; }
        public long Number { get; }
        public string Basis { get; }
        public decimal Amount { get; set; }
        public decimal AmountNds { get; set; }
        public long? DepartmentId { get; }
        public string DepartmentName { get; }
        public long? AuthorId { get; }
        public string AuthorName { get; }
        public DateTimeOffset DateOfCreation { get; }
        public DocumentType Type { get; }
        public DocumentCustomerEntity DocumentCustomer { get; set; }
        public DocumentStateEntity<TActionType> DocumentState { get; set; }
        public string Agent { get; set; }

        public string ClientName => DocumentCustomer?.FullName;
        public string ClientPhone => DocumentCustomer?.Phone;
    }
}
