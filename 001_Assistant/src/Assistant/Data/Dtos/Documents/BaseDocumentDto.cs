/*
 * Holds the common header fields of a document as read from or written to JSON through Newtonsoft
 * attributes. Each property is bound to an explicit key, so the C# names can differ from the wire
 * names. Concrete document types derive from this abstract class. Nested DocumentStateDto and
 * DocumentLockDto objects carry status and lock details. Value-type fields missing from the JSON
 * keep their defaults (zero, false), while nullable ones stay null.
 */
using Assistant.Data.Enums.Documents;
using Newtonsoft.Json;
using System;

namespace Assistant.Data.Dtos.Documents
{
    /// <summary>
    /// Базовый класс заголовка документов
    /// </summary>
    public abstract class BaseDocumentDto
    {
        /// <summary>
        /// The key is "Id" with a capital letter, unlike the lower-case keys around it. Newtonsoft
        /// falls back to a case-insensitive match when reading and writes "Id" exactly as given.
        /// </summary>
        [JsonProperty("Id")] public long Id { set; get; }

        /// <summary>
        /// Номер и дата документа
        /// </summary>
        [JsonProperty("name")] public string Name { set; get; }

        /// <summary>
        /// Номер
        /// </summary>
        [JsonProperty("number")] public long Number { set; get; }

        /// <summary>
        /// Основание
        /// </summary>
        [JsonProperty("basis")] public string Basis { get; set; }

        /// <summary>
        /// Сумма
        /// </summary>
        [JsonProperty("amount")] public decimal Amount { get; set; }

        /// <summary>
        /// Сумма НДС
        /// </summary>
        [JsonProperty("amountNds")] public decimal AmountNds { set; get; }

        /// <summary>
        /// К оплате
        /// </summary>
        [JsonProperty("paid")] public decimal Paid { get; set; }

        [JsonProperty("departmentId")] public long DepartmentId { get; set; }

        [JsonProperty("departmentName")] public string DepartmentName { get; set; }

        [JsonProperty("departmentFullname")] public string DepartmentFullname { get; set; }

        /// <summary>
        /// Код документа-родителя 
        /// </summary>
        [JsonProperty("parentId")] public long? ParentId { get; set; }

        /// <summary>
        /// Номер документа-родителя 
        /// </summary>
        [JsonProperty("parentName")] public string ParentName { get; set; }

        [JsonProperty("authorId")] public long? AuthorId { get; set; }

        /// <summary>
        ///  Автор документа
        /// </summary>
        [JsonProperty("authorName")] public string AuthorName { get; set; }

        /// <summary>
        /// Bound to the "barcode128" key, so the property name and the JSON key differ, and
        /// renaming the key alone breaks the mapping.
        /// </summary>
        [JsonProperty("barcode128")] public string DocumentCode { get; set; }

        /// <summary>
        /// The date is non-nullable, so a missing date is read as default(DateTimeOffset) rather
        /// than null.
        /// </summary>
        [JsonProperty("dateOfCreation")] public DateTimeOffset DateOfCreation { get; set; }

        [JsonProperty("documentState")] public DocumentStateDto DocumentState { get; set; }

        [JsonProperty("documentLock")] public DocumentLockDto DocumentLock { get; set; }

        #region Скидка

        [JsonProperty("discountRequested")] public bool DiscountRequested { get; set; }

        [JsonProperty("discountAmount")] public decimal DiscountAmount { get; set; }

        [JsonProperty("discount")] public decimal Discount { get; set; }

        [JsonProperty("discountMax")] public decimal DiscountMax { get; set; }

        #endregion
    }
}
