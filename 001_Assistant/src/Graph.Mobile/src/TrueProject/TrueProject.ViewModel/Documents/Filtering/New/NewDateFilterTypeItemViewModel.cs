/*
 * Wraps one date filter type as a selectable option, with its title and range taken from extension
 * methods on the type. The range call receives the subclass's own range, which is null unless a
 * subclass overrides GetDateTimeOffsetRange.
 */
using Assistant.Data;
using Assistant.Extensions.Filters;
using Assistant.Data.Enums.Filters;

namespace Assistant.ViewModel.Documents.Filtering.New
{
    public class NewDateFilterTypeItemViewModel : SelectableTypeItemViewModel
    {
        public NewDateFilterTypeItemViewModel(DateFilterType dateFilterType)
        {
            FilterType = dateFilterType;
        }

        public DateFilterType FilterType { get; }

        public override string Title => FilterType.ToDateFilterName();

        public DateTimeOffsetRange Range => FilterType.GetDateTimeOffsetRange(GetDateTimeOffsetRange());

        protected virtual DateTimeOffsetRange GetDateTimeOffsetRange()
        {
            return null;
        }
    }
}
