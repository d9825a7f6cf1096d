/*
 * Date range bounds for filtering; either end may be unset.
 */
namespace Assistant.Data.Entities.Documents.Online.Filtering
{
    public class DatesFilterValueEntity
    {
        public DateTime? DateFrom { get; set; }

        public DateTime? DateTo { get; set; }
    }
}
