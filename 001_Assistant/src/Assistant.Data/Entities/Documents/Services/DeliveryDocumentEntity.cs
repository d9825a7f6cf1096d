/*
 * Immutable row describing one document linked to a service line: its ids, name, gross weight,
 * amounts, fill status, payment state, document type and state entity. Every value is stored as
 * passed; no totals or payment flags are derived here.
 */
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Data.Enums.Catalog;
using Assistant.Data.Enums.Services;

namespace Assistant.Data.Entities.Documents.Services
{
    public class DeliveryDocumentEntity
    {
        /// <summary>
        /// IsPaid and Paid arrive as separate arguments and are kept side by side without being
        /// compared.
        /// </summary>
        public DeliveryDocumentEntity(
            long serviceLineId,
            long docId,
            string docName,
            double weightGross,
            decimal amount,
            decimal amountNds,
            int childInService,
            WdcStatus fillStatus,
            bool isPaid,
            decimal paid,
            DocumentType docType,
            DocumentStateEntity<ViewModel.Documents.ContextActions.ActionType> documentState)
        {
            ServiceLineId = serviceLineId;
            DocId = docId;
            DocName = docName;
            WeightGross = weightGross;
            Amount = amount;
            AmountNds = amountNds;
            ChildInService = childInService;
            FillStatus = fillStatus;
            IsPaid = isPaid;
            Paid = paid;
            DocType = docType;
            DocumentState = documentState;
        }

        public long ServiceLineId { get; }

        public long DocId { get; }

        public string DocName { get; }

        /// <summary>
        /// WeightGross is a double here, whereas ServicesSalesDocumentEntity stores its WeightGross
        /// as decimal, so copying between them needs an explicit cast.
        /// </summary>
        public double WeightGross { get; }

        public decimal Amount { get; }

        public decimal AmountNds { get; }

        public int ChildInService { get; }

        public WdcStatus FillStatus { get; }
        
        public bool IsPaid { get; }
        
        public decimal Paid { get; }
        
        public DocumentType DocType { get; }
        
        public DocumentStateEntity<ViewModel.Documents.ContextActions.ActionType> DocumentState { get; }
    }
}
