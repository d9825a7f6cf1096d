/*
 * Document entity whose context actions use ActionType. It adds totals with and without NDS.
 */
using Assistant.ViewModel.Documents.ContextActions;

namespace Assistant.Data.Entities.Documents
{
    public interface IBaseDocumentEntity : IDocumentItemEntity<ActionType>
    {
        decimal TotalPrice { get; }

        decimal TotalPriceWithNds { get; }
    }
}
