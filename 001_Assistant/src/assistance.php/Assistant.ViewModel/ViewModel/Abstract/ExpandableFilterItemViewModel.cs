/*
 * A list of item view models shown under a title, carrying an optional filter property name and
 * value type, that raises PropertyChanged whenever its expanded flag is set.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Assistant.Data.Dtos.Documents.Online.Filtering;
using RENRILIO.ViewModel;

namespace Assistant.ViewModel.Abstract
{
    public class ExpandableFilterItemViewModel : List<MvxItemViewModel>, IExpandableFilterItemViewModel
    {
        private bool _isExpanded;
        
        /// <summary>
        /// The base constructor copies the given items into this list; filterName defaults to null
        /// and type to Unknown when a group has no filter property.
        /// </summary>
        public ExpandableFilterItemViewModel(IEnumerable<MvxItemViewModel> itemViewModels, string title, string? filterName = null, FilterPropertyValueType type = FilterPropertyValueType.Unknown) 
            : base(itemViewModels)
        {
            Title = title;
            PropertyName = filterName;
            PropertyValueType = type;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public string Title { get; }
        public string PropertyName { get; }
        public FilterPropertyValueType PropertyValueType { get; }
        
        public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                // The value is stored and PropertyChanged is raised on every set, even when the
                // value is the same as before.
                _isExpanded = value;
                OnPropertyChanged();
            }
        }
        
        protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
