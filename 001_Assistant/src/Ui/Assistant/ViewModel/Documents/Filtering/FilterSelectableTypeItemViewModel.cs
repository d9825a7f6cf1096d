/*
 * Selectable filter item identified by a numeric id, with a fixed display title.
 */
namespace Assistant.ViewModel.Documents.Filtering
{
	public class FilterSelectableTypeItemViewModel : SelectableTypeItemViewModel
	{
		public FilterSelectableTypeItemViewModel(long id, string title)
		{
			Id = id;
			Title = title;
		}

		public long Id { get; }

		public override string Title { get; }
	}
}
