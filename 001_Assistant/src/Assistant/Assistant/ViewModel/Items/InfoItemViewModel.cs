/*
 * A text item that also carries a title; both values are set once in the constructor and cannot
 * change afterwards.
 */
namespace Assistant.ViewModel.Items
{
    public class InfoItemViewModel : TextItemViewModel
    {
        public InfoItemViewModel(
            string title,
            string text) : base(text)
        {
            Title = title;
        }

        public string Title { get; }
    }
}
