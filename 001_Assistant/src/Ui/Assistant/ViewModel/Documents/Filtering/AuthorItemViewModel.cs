/*
 * Wraps an Author value as a filter list item titled with the value's description.
 */
using Assistant.Data.Enums.Catalog;
using Assistant.Extensions;

namespace Assistant.ViewModel.Documents.Filtering
{
	public class AuthorItemViewModel : FilterEnumItemViewModel<Author>
	{
		public AuthorItemViewModel(Author author)
			: base(author, author.GetDescription())
		{
			Author = author;
		}

		public Author Author { get; }
	}
}
