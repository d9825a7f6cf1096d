/*
 * List item pairing a value with a nullable selection flag. IsSelected raises change
 * notifications, and the item displays as its value's string.
 */
using RENRILIO.ViewModel;

namespace Assistant.ViewModel;

public class SelectableItemViewModel<TValue> : MvxItemViewModel
{
    private bool? _isSelected;

    public SelectableItemViewModel(TValue value, bool? isSelected) 
    { 
        Value = value;
        IsSelected = isSelected;
    }

    public TValue Value { get; set; }

    public bool? IsSelected
    {
        get => _isSelected;
        set => SetProperty(ref _isSelected, value);
    }

    public override string ToString() => Value.ToString();
}
