/*
 * Chip that stands for one or more filter items; tapping a selectable chip hands those items to a
 * removal command, which clears them.
 */
using RENRILIO.Commands;
using RENRILIO.ViewModel;

namespace Assistant.ViewModel.Abstract.Documents.Filtering.Items
{
    public class FilterChipItemViewModel : ChipItemViewModel
    {
        private readonly ISafeCommand<MvxItemViewModel[]> _onChipRemovedCommand;
        private readonly MvxItemViewModel[] _items;

        /// <summary>
        /// Title-only chip: no command, no items and not selectable, so it is for display only.
        /// </summary>
        public FilterChipItemViewModel(string title) : this(title, null, new MvxItemViewModel[] { }, false)
        {
        }

        /// <summary>
        /// The base always receives isSelected true and no index command, so these chips always
        /// show as selected and taps reach only the SelectChip override.
        /// </summary>
        public FilterChipItemViewModel(string title, ISafeCommand<MvxItemViewModel[]> onChipRemovedCommand, MvxItemViewModel[] items, bool isSelectable = true) : base(title, 0, null, true)
        {
            _items = items;
            _onChipRemovedCommand = onChipRemovedCommand;
            IsSelectable = isSelectable;
        }

        public bool IsSelectable { get; }

        protected override void SelectChip(int index)
        {
            if (!IsSelectable)
                return;
            
            // The index is ignored; the whole item set is passed, so one chip can clear a full
            // category.
            _onChipRemovedCommand?.Execute(_items);
        }
    }
}
