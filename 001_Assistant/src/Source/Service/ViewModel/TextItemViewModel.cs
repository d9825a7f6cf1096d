/*
 * Immutable list item holding a single text set at construction.
 */
using RENRILIO.ViewModel;

namespace Assistant.ViewModel;

public class TextItemViewModel : MvxItemViewModel
{
    public TextItemViewModel(string text)
    {
        Text = text;
    }

    public string Text { get; }
}
