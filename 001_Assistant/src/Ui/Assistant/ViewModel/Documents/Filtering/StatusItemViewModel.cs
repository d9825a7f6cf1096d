/*
 * Wraps a DocumentCompositeState value as a filter list item whose title is the state's
 * description.
 */
using Assistant.Data.Enums.Catalog;
using Assistant.Extensions;

namespace Assistant.ViewModel.Documents.Filtering
{
	public class StatusItemViewModel : FilterEnumItemViewModel<DocumentCompositeState>
	{
		public StatusItemViewModel(DocumentCompositeState documentCompositeState)
			: base(documentCompositeState, documentCompositeState.GetDescription())
		{
			DocumentCompositeState = documentCompositeState;
		}

		public DocumentCompositeState DocumentCompositeState { get; }
	}
}
