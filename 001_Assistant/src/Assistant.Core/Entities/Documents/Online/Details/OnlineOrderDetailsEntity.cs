/*
 * Holds the full read-only details of one online order: identity, dates, store and market, payment
 * and document statuses, the employees who accepted or closed it, its goods and sub-departments,
 * and the actions offered for it. The constructor copies its arguments into get-only properties.
 * It then wraps each requested action in a quick-action entity and builds a document state from
 * them. Finally it reads the first and second actions of that state into PrimaryQuickAction and
 * SecondaryAction. Only IsAot and Comment can be changed after construction.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Assistant.Data.Entities.Organization;

using Assistant.Data.Entities.User;

using Assistant.Data.Enums.Catalog;

using Assistant.Data.Enums.OnlineOrders;

using Assistant.Data.Enums.OnlineDocuments;

using Assistant.Data.Entities.Documents.Sales;

using Assistant.Data.Entities.Documents.Services.QuickAction;

namespace Assistant.Data.Entities.Documents.Online.Details
{
    public class OnlineOrderDetailsEntity : IOnlineOrderDetailsItem
    {
        /// <summary>
        /// Takes every value as a parameter and checks none of them, so null strings or employees
        /// pass straight through to the properties. Items and SubDepartments keep the caller's list
        /// instances rather than copies, so later changes to those lists show through this entity.
        /// </summary>
        public OnlineOrderDetailsEntity(
            string barcode,
            string basis,
            long id,
            DateTimeOffset dateOfCreation,
            DepartmentEntity department,
            long docId,
            string name,
            DateTimeOffset docDateOfCreation,
            DateTimeOffset? deliveryDate,
            string storeName,
            long storeId,
            OnlineOrderPaymentStatus paymentStatus,
            OnlineOrderDocumentStatus status,
            OnlineOrderCvzStatus statusCvz,
            IList<OnlineOrderRequestQuickActions> quickActionsList,
            bool isAot,
            string description,
            long requestLineId,
            string comment,
            string movementName,
            string movementBarcode,
            string provisionName,
            DateTimeOffset? dateOfAcception,
            DateTimeOffset? dateOfClosing,
            EmployeeEntity acceptedPerson,
            EmployeeEntity closedPerson,
            long marketId,
            int skuSelectedCount,
            int skuTotalCount,
            IList<OnlineOrderGoodEntity> items,
            long? clientNumber,
            bool? comment1C,
            string deliveryType,
            bool outstanded,
            TimeSpan outstandedTimeCurrent,
            TimeSpan outstandedTimeMax,
            List<SubDepartmentEntity> subDepartments,
            bool isCvz,
            long? destinationMarketId,
            string storeRecipientName,
            EmployeeEntity assigneeCvzEmployee)
        {
            Barcode = barcode;
            Basis = basis;
            Id = id;
            DateOfCreation = dateOfCreation;
            Department = department;
            DocId = docId;
            Name = name;
            DocDateOfCreation = docDateOfCreation;
            DeliveryDate = deliveryDate;
            StoreName = storeName;
            StoreId = storeId;
            PaymentStatus = paymentStatus;
            Status = status;
            IsAot = isAot;
            Description = description;
            RequestLineId = requestLineId;
            Comment = comment;
            MovementName = movementName;
            MovementBarcode = movementBarcode;
            DateOfAcception = dateOfAcception;
            ProvisionName = provisionName;
            DateOfClosing = dateOfClosing;
            AcceptedPerson = acceptedPerson;
            ClosedPerson = closedPerson;
            MarketId = marketId;
            SkuSelectedCount = skuSelectedCount;
            SkuTotalCount = skuTotalCount;
            Items = items;
            ClientNumber = clientNumber;
            Comment1C = comment1C;
            DeliveryType = deliveryType;
            DestinationMarketId = destinationMarketId;
            StoreRecipientName = storeRecipientName;
            AssigneeCvzEmployee = assigneeCvzEmployee;
            StatusCvz = statusCvz;
            Outstanded = outstanded;
            OutstandedTimeCurrent = outstandedTimeCurrent;
            OutstandedTimeMax = outstandedTimeMax;
            SubDepartments = subDepartments;
            IsCvz = isCvz;

            // Every value in quickActionsList becomes a QuickActionEntity with true as its second
            // argument, in list order. A null quickActionsList makes Select throw
            // ArgumentNullException, while an empty one yields an empty list.
            var quickActions = quickActionsList.Select(
                qAction => new QuickActionEntity<OnlineOrderRequestQuickActions>(qAction, true)).ToList();

            // The state is built from the wrapped list and is the only source the two action
            // properties below read from.
            DocumentState = new DocumentStateEntity<OnlineOrderRequestQuickActions>(quickActions);

            // FirstOrDefault gives null when the state has no actions; PrimaryQuickAction then
            // keeps the default value of its type instead of throwing.
            var primaryAction = DocumentState.QuickActions.FirstOrDefault();
            if (primaryAction != null)
                PrimaryQuickAction = primaryAction.ActionType;

            // ElementAtOrDefault(1) picks the second action; with zero or one action it returns
            // null and SecondaryAction stays at its default. If the state holds A, B, C, then
            // Primary is A, Secondary is B, and C is reached only through DocumentState.
            var secondaryAction = DocumentState.QuickActions.ElementAtOrDefault(1);
            if (secondaryAction != null)
                SecondaryAction = secondaryAction.ActionType;
        }

        public string Barcode { get; }

        public string Basis { get; }

        public long Id { get; }

        public DateTimeOffset DateOfCreation { get; }

        public DepartmentEntity Department { get; }

        public long DocId { get; }

        public string Name { get; }

        public DateTimeOffset DocDateOfCreation { get; }

        public DateTimeOffset? DeliveryDate { get; }

        public string StoreName { get; }

        public long StoreId { get; }

        public OnlineOrderPaymentStatus PaymentStatus { get; }

        public OnlineOrderDocumentStatus Status { get; }

        public OnlineOrderCvzStatus StatusCvz { get; }

        public OnlineOrderRequestQuickActions PrimaryQuickAction { get; }

        public OnlineOrderRequestQuickActions SecondaryAction { get; }

        /// <summary>
        /// Changing this after construction leaves DocumentState and the two action properties as
        /// they were.
        /// </summary>
        public bool IsAot { get; set; }

        public string Description { get; }

        public long RequestLineId { get; }

        public string Comment { get; set; }

        public string MovementName { get; }

        public string MovementBarcode { get; }

        public string ProvisionName { get; }

        public DateTimeOffset? DateOfAcception { get; }

        public DateTimeOffset? DateOfClosing { get; }

        public EmployeeEntity AcceptedPerson { get; }

        public EmployeeEntity ClosedPerson { get; }

        public long MarketId { get; }

        public int SkuSelectedCount { get; }

        public int SkuTotalCount { get; }

        public IList<OnlineOrderGoodEntity> Items { get; }

        public long? ClientNumber { get; }

        public bool? Comment1C { get; }

        public string DeliveryType { get; }

        public long? DestinationMarketId { get; }

        public string StoreRecipientName { get; }

        public EmployeeEntity AssigneeCvzEmployee { get; }

        /// <summary>
        /// Created in the constructor and never replaced; an OnlineOrderItemEntity built from these
        /// details takes this same value instead of building its own.
        /// </summary>
        public DocumentStateEntity<OnlineOrderRequestQuickActions> DocumentState { get; }

        /// <summary>
        /// Computed on every read and fixed to OnlineOrder, so it needs no constructor argument.
        /// </summary>
        public DocumentType Type => DocumentType.OnlineOrder;

        public bool Outstanded { get; }

        public TimeSpan OutstandedTimeCurrent { get; }

        public TimeSpan OutstandedTimeMax { get; }

        public List<SubDepartmentEntity> SubDepartments { get; }

        public bool IsCvz { get; }
    }
}
