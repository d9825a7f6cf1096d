/*
 * Pairs an editing mode with the trade document it applies to, both fixed at construction.
 */
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Data.Enums;

namespace Assistant.EventArgs
{
    public class EditDocumentEventArgs
    {
        public EditDocumentEventArgs(EditingMode mode, BaseTradeDocumentEntity document)
        {
            Mode = mode;
            Document = document;
        }

        public EditingMode Mode { get; }

        public BaseTradeDocumentEntity Document { get; }
    }
}
