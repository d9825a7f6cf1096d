/*
 * Wraps a DocumentType value as a filter list item titled with its description.
 */
using Assistant.Data.Enums.Catalog;
using Assistant.Extensions;

namespace Assistant.ViewModel.Documents.Filtering
{
	public class DocumentTypeItemViewModel : FilterEnumItemViewModel<DocumentType>
	{
		public DocumentTypeItemViewModel(DocumentType documentType) 
			: base(documentType, documentType.GetDescription())
		{
			DocumentType = documentType;
		}

		public DocumentType DocumentType { get; }
	}
}
