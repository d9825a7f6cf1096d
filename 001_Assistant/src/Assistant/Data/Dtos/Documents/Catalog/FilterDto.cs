/*
 * Document catalog query sent as JSON. It holds type and state filters, author kind, date and
 * amount bounds, sort and page, all set through one constructor.
 */
using System;
using System.Collections.Generic;
using Assistant.Converters.Json;
using Assistant.Data.Enums.Catalog;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Catalog {
    public class FilterDto {
        /// <summary>
        /// As the sole constructor, Newtonsoft also uses it when deserializing, matching parameter
        /// names to properties.
        /// </summary>
        public FilterDto(IList<DocumentType> types, IList<DocumentCompositeState> states, Author authorType, DateTime? dateFrom, DateTime? dateTo, decimal amountFrom, decimal amountTo, SortDto sort, PaginateDto paginate) {
            Types = types;
            States = states;
            AuthorType = authorType;
            DateFrom = dateFrom;
            DateTo = dateTo;
            AmountFrom = amountFrom;
            AmountTo = amountTo;
            Sort = sort;
            Paginate = paginate;
        }

        [JsonProperty("types")]
        public IList<DocumentType> Types { get; set; }
        /// <summary>
        /// States goes out under the key "statuses", not "states".
        /// </summary>
        [JsonProperty("statuses")]
        public IList<DocumentCompositeState> States { get; set; }
        [JsonProperty("authorType")]
        public Author AuthorType { get; set; }
        /// <summary>
        /// Nullable, so an unset date bound serializes as null. AmountFrom and AmountTo are plain
        /// decimals, so they always carry a number, 0 included.
        /// </summary>
        [JsonProperty("dateFrom")]
        public DateTime? DateFrom { get; set; }
        [JsonProperty("dateTo")]
        public DateTime? DateTo { get; set; }
        [JsonProperty("amountFrom")]
        public decimal AmountFrom { get; set; }
        [JsonProperty("amountTo")]
        public decimal AmountTo { get; set; }
        [JsonProperty("sort")]
        public SortDto Sort { get; set; }
        [JsonProperty("paginate")]
        public PaginateDto Paginate { get; set; }
    }
}
