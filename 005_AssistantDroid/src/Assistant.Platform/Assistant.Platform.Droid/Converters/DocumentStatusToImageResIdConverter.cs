/*
 * Shows a rolled-page icon for a document whose composite state is rolled, and a plain page icon
 * otherwise.
 */
using Assistant.Data.Entities.Documents.Sales;
using RENRILIO.Converters;
using Assistant.ViewModel.Documents.ContextActions;

namespace Assistant.Droid.Converters
{
    public class DocumentStatusToImageResIdConverter
        : GenericConverter<DocumentStateEntity<ActionType>, int>
    {
        public DocumentStatusToImageResIdConverter()
            : base(Convert)
        {
        }

        private static int Convert(DocumentStateEntity<ActionType> state)
        {
            // Both the state and its CompositeStateEntity must be non-null, because both are read
            // without checks.
            return state.CompositeStateEntity.IsRolled
                ? Resource.Drawable.ic_page_rolled
                : Resource.Drawable.ic_page;
        }
    }
}
