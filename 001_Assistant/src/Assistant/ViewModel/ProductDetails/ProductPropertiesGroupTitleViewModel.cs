/*
 * A header row holding the title of a group of product properties.
 */
using RENRILIO.ViewModel;

namespace Assistant.ViewModel.ProductDetails;

public class ProductPropertiesGroupTitleViewModel : MvxItemViewModel
{
    public ProductPropertiesGroupTitleViewModel(string title)
    {
        Title = title;
    }

    public string Title { get; }
}
