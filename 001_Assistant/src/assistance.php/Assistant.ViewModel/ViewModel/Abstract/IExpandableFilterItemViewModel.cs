/*
 * Expandable filter item that also reports property changes.
 */
using System.ComponentModel;

namespace Assistant.ViewModel.Abstract
{
    public interface IExpandableFilterItemViewModel : IExpandableItemViewModel, INotifyPropertyChanged
    {
    }
}
