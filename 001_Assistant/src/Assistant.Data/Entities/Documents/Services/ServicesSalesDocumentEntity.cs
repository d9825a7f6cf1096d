/*
 * Immutable summary of a sales document tied to services: ids, type and status, creation time,
 * amounts, department code, agent name, dispatch details, gross weight, fill status and document
 * state. The constructor stores each argument unchanged; nothing is computed from the amounts.
 */
using System;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Data.Enums.Catalog;
using Assistant.Data.Enums.Services;
using Assistant.ViewModel.Documents.ContextActions;

namespace Assistant.Data.Entities.Documents.Services
{
    public class ServicesSalesDocumentEntity
    {
        public ServicesSalesDocumentEntity(
            long id,
            string name,
            DocumentType docType,
            long statusId,
            DateTime created,
            decimal amount,
            decimal amountNds,
            decimal paid,
            decimal toPay,
            string depCode,
            string agentName,
            string dispatched,
            bool isDispatched,
            string dispatchedDoc,
            decimal weightGross,
            WdcStatus fillStatus,
            DocumentStateEntity<ActionType> documentState)
        {
            Id = id;
            Name = name;
            DocType = docType;
            StatusId = statusId;
            // Created is a DateTime, not a DateTimeOffset as in ServicesDocumentEntity, so it
            // carries no offset of its own.
            Created = created;
            Amount = amount;
            AmountNds = amountNds;
            Paid = paid;
            ToPay = toPay;
            DepCode = depCode;
            AgentName = agentName;
            Dispatched = dispatched;
            IsDispatched = isDispatched;
            DispatchedDoc = dispatchedDoc;
            WeightGross = weightGross;
            FillStatus = fillStatus;
            DocumentState = documentState;
        }
        
        public long Id { get; }
        
        public string Name { get; }
        
        public DocumentType DocType { get; }
        
        public long StatusId { get; }
        
        public DateTime Created { get; }
        
        public decimal Amount { get; }
        
        public decimal AmountNds { get; }
        
        /// <summary>
        /// Paid and ToPay are passed separately from Amount and AmountNds; no relation among the
        /// four is enforced here.
        /// </summary>
        public decimal Paid { get; }
        
        public decimal ToPay { get; }

        public string DepCode { get; }

        public string AgentName { get; }

        /// <summary>
        /// Dispatched is text and IsDispatched a separate flag; the two are stored side by side and
        /// never compared.
        /// </summary>
        public string Dispatched { get; }

        public bool IsDispatched { get; }

        public string DispatchedDoc { get; }
        
        public decimal WeightGross { get; }

        public WdcStatus FillStatus { get; }

        public DocumentStateEntity<ActionType> DocumentState { get; }
    }
}
