/*
 * Lower and upper selection of a range, each a RangeValueDto of T.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Online.Filtering {
    public class RangeDto<T> {
        public RangeValueDto<T> From { get; set; }
        public RangeValueDto<T> To { get; set; }
    }
}
