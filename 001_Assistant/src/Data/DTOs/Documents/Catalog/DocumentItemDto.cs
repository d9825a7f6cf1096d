/*
 * One row of the document catalog: identity, name, number and basis, totals, department and
 * author, agent, creation time, type, customer and state.
 */
using System;
using Assistant.Data.Enums.Catalog;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Catalog {
    public class DocumentItemDto {
        [JsonProperty("id")]
        public long Id { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        /// <summary>
        /// Number is a long here, while SearchDocumentQueryDto sends it as a string.
        /// </summary>
        [JsonProperty("number")]
        public long Number { get; set; }
        [JsonProperty("basis")]
        public string Basis { get; set; }
        /// <summary>
        /// Amount and AmountNds are decimals, so they keep exact decimal digits.
        /// </summary>
        [JsonProperty("amount")]
        public decimal Amount { get; set; }
        [JsonProperty("amountNds")]
        public decimal AmountNds { get; set; }
        /// <summary>
        /// Nullable, so a missing department id stays null; AuthorId works the same way.
        /// </summary>
        [JsonProperty("departmentId")]
        public long? DepartmentId { get; set; }
        [JsonProperty("departmentName")]
        public string DepartmentName { get; set; }
        [JsonProperty("authorId")]
        public long? AuthorId { get; set; }
        [JsonProperty("authorName")]
        public string AuthorName { get; set; }
        [JsonProperty("agentName")]
        public string AgentName { get; set; }
        /// <summary>
        /// DateTimeOffset keeps the offset sent with the creation time.
        /// </summary>
        [JsonProperty("dateOfCreation")]
        public DateTimeOffset DateOfCreation { get; set; }
        [JsonProperty("type")]
        public DocumentType Type { get; set; }
        [JsonProperty("documentCustomer")]
        public DocumentCustomerDto DocumentCustomer { get; set; }
        [JsonProperty("documentState")]
        public DocumentStateDto DocumentState { get; set; }
    }
}
