using System.ComponentModel;
using System.Runtime.CompilerServices;
using Assistant.Data.Dtos.Documents.Online.Filtering;
using RENRILIO.ViewModel;

namespace Assistant.ViewModel.Abstract
{
    public class ExpandableFilterItemViewModel : List<MvxItemViewModel>, IExpandableFilterItemViewModel
    {
        private bool _isExpanded;
        
        public ExpandableFilterItemViewModel(IEnumerable<MvxItemViewModel> collection, string title, string? propertyName = null, FilterPropertyValueType propertyValueType = FilterPropertyValueType.Unknown) 
            : base(collection)
        {
            Title = title;
            PropertyName = propertyName;
            PropertyValueType = propertyValueType;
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
                _isExpanded = value;
                OnPropertyChanged();
            }
        }
        
        protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
