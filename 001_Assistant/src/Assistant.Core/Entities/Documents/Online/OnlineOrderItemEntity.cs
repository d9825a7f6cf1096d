/*
 * Holds the list-row view of an online order, with most of the same fields as the order details
 * plus delivery type id, destination market, sub-department ids and OutstandedCvz. The first
 * constructor copies from an OnlineOrderDetailsEntity and reuses its document state. The second
 * takes every value directly and builds its own state from a list of action values. Both read the
 * first action of their state into PrimaryQuickAction; unlike the details entity, no secondary
 * action is kept. Only Status can be changed after construction.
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


namespace Assistant.Data.Entities.Documents.Online
{
    public class OnlineOrderItemEntity : IOnlineOrderItem
    {
        /// <summary>
        /// Builds a row from existing details, which must not be null because its members are read
        /// at once. The four optional parameters come only from the arguments, so new
        /// OnlineOrderItemEntity(details) gets DeliveryTypeId 0 and a null DestinationMarketId even
        /// when details carries a destination market.
        /// </summary>
        public OnlineOrderItemEntity(
            Details.OnlineOrderDetailsEntity details,
            bool outstandedCvz = false,
            long deliveryTypeId = 0,
            long? destinationMarketId = null,
            IList<long> subDepartmentIds = null)
        {
            OutstandedCvz = outstandedCvz;
            IsCvz = details.IsCvz;
            DeliveryTypeId = deliveryTypeId;
            DestinationMarketId = destinationMarketId;
            SubDepartmentIds = subDepartmentIds;

            // Details values with no counterpart here, such as Barcode, Basis, RequestLineId,
            // Items and SecondaryAction, are dropped.
            Id = details.Id;
            SkuSelectedCount = details.SkuSelectedCount;
            SkuTotalCount = details.SkuTotalCount;
            DateOfCreation = details.DateOfCreation;
            Department = details.Department;
            DocId = details.DocId;
            Name = details.Name;
            DocDateOfCreation = details.DocDateOfCreation;
            DeliveryDate = details.DeliveryDate;
            StoreName = details.StoreName;
            StoreId = details.StoreId;
            // The details' PaymentStatus is exposed here under the name PaidStatus.
            PaidStatus = details.PaymentStatus;
            Status = details.Status;
            StatusCvz = details.StatusCvz;
            // IsAot and Comment are settable on the details, but their current values are copied
            // now, so later edits to the details do not reach this row.
            IsAot = details.IsAot;
            Description = details.Description;
            Comment = details.Comment;
            DateOfAcception = details.DateOfAcception;
            DateOfClosing = details.DateOfClosing;
            AcceptedPerson = details.AcceptedPerson;
            ClosedPerson = details.ClosedPerson;
            MarketId = details.MarketId;
            ClientNumber = details.ClientNumber;
            Comment1C = details.Comment1C;
            DeliveryType = details.DeliveryType;
            StoreRecipientName = details.StoreRecipientName;
            AssigneeCvzEmployee = details.AssigneeCvzEmployee;
            Outstanded = details.Outstanded;
            OutstandedTimeCurrent = details.OutstandedTimeCurrent;
            OutstandedTimeMax = details.OutstandedTimeMax;
            SubDepartments = details.SubDepartments;
            // Taken from the details rather than rebuilt, so the row shows the same actions the
            // details were built with.
            DocumentState = details.DocumentState;

            // The primary action is derived again from this state rather than copied from
            // details.PrimaryQuickAction; with no actions it stays at the type's default.
            var primaryAction = details.DocumentState.QuickActions.FirstOrDefault();
            if (primaryAction != null)
                PrimaryQuickAction = primaryAction.ActionType;
        }

        /// <summary>
        /// Builds a row directly from field values without checking any of them; quickActionsList
        /// is a concrete List here.
        /// </summary>
        public OnlineOrderItemEntity(
            long id,
            int skuSelectedCount,
            int skuTotalCount,
            DateTimeOffset dateOfCreation,
            DepartmentEntity department,
            long docId,
            string docName,
            DateTimeOffset docDateOfCreation,
            DateTimeOffset? deliveryDate,
            string storeName,
            long storeId,
            OnlineOrderPaymentStatus paidStatus,
            OnlineOrderDocumentStatus status,
            List<OnlineOrderRequestQuickActions> quickActionsList,
            bool isAot,
            string description,
            string comment,
            DateTimeOffset? dateOfAcception,
            DateTimeOffset? dateOfClosing,
            EmployeeEntity acceptedPerson,
            EmployeeEntity closedPerson,
            long marketId,
            long? clientNumber,
            bool? comment1C,
            string deliveryType,
            bool outstanded,
            TimeSpan outstandedTimeCurrent,
            TimeSpan outstandedTimeMax,
            List<SubDepartmentEntity> subDepartments,
            long deliveryTypeId,
            long? destinationMarketId,
            string storeRecipientName,
            EmployeeEntity assigneeCvzEmployee,
            IList<long> subDepartmentIds,
            OnlineOrderCvzStatus statusCvz,
            bool outstandedCvz,
            bool isCvz)
        {
            Id = id;
            SkuSelectedCount = skuSelectedCount;
            SkuTotalCount = skuTotalCount;
            DateOfCreation = dateOfCreation;
            Department = department;
            DocId = docId;
            Name = docName;
            DocDateOfCreation = docDateOfCreation;
            DeliveryDate = deliveryDate;
            StoreName = storeName;
            StoreId = storeId;
            PaidStatus = paidStatus;
            Status = status;
            IsAot = isAot;
            Description = description;
            Comment = comment;
            DateOfAcception = dateOfAcception;
            DateOfClosing = dateOfClosing;
            AcceptedPerson = acceptedPerson;
            ClosedPerson = closedPerson;
            MarketId = marketId;
            ClientNumber = clientNumber;
            Comment1C = comment1C;
            DeliveryType = deliveryType;
            Outstanded = outstanded;
            DeliveryTypeId = deliveryTypeId;
            DestinationMarketId = destinationMarketId;
            StoreRecipientName = storeRecipientName;
            SubDepartmentIds = subDepartmentIds;
            StatusCvz = statusCvz;
            OutstandedCvz = outstandedCvz;
            AssigneeCvzEmployee = assigneeCvzEmployee;
            OutstandedTimeCurrent = outstandedTimeCurrent;
            OutstandedTimeMax = outstandedTimeMax;
            SubDepartments = subDepartments;
            IsCvz = isCvz;

            // Each action value is wrapped in list order with true as the second QuickActionEntity
            // argument, as OnlineOrderDetailsEntity does it. A null list makes Select throw
            // ArgumentNullException.
            var quickActions = quickActionsList.Select(qAction => new QuickActionEntity<OnlineOrderRequestQuickActions>(qAction, true)).ToList();

            DocumentState = new DocumentStateEntity<OnlineOrderRequestQuickActions>(quickActions);

            // Only the first action becomes a property. If the state holds A then B,
            // PrimaryQuickAction is A and B is reachable only through DocumentState; an empty
            // state leaves the type's default.
            var primaryAction = DocumentState.QuickActions.FirstOrDefault();
            if (primaryAction != null)
                PrimaryQuickAction = primaryAction.ActionType;
        }

        public long Id { get; }

        public int SkuSelectedCount { get; }

        public int SkuTotalCount { get; }

        public DateTimeOffset DateOfCreation { get; }

        public DepartmentEntity Department { get; }

        public long DocId { get; }

        public string Name { get; }

        public DateTimeOffset DocDateOfCreation { get; }

        public DateTimeOffset? DeliveryDate { get; }

        public string StoreName { get; }

        public long StoreId { get; }

        public OnlineOrderPaymentStatus PaidStatus { get; }

        /// <summary>
        /// The only settable property; setting it does not rebuild DocumentState or
        /// PrimaryQuickAction, which keep the values derived at construction.
        /// </summary>
        public OnlineOrderDocumentStatus Status { get; set; }

        public OnlineOrderCvzStatus StatusCvz { get; }

        public OnlineOrderRequestQuickActions PrimaryQuickAction { get; }

        public bool IsAot { get; }

        public string Description { get; }

        public string Comment { get; }

        public DateTimeOffset? DateOfAcception { get; }

        public DateTimeOffset? DateOfClosing { get; }

        public EmployeeEntity AcceptedPerson { get; }

        public EmployeeEntity ClosedPerson { get; }

        public long MarketId { get; }

        public long? ClientNumber { get; }

        public bool? Comment1C { get; }

        public string DeliveryType { get; }

        public DocumentStateEntity<OnlineOrderRequestQuickActions> DocumentState { get; }

        public DocumentType Type => DocumentType.OnlineOrder;

        public bool Outstanded { get; }

        public TimeSpan OutstandedTimeCurrent { get; }

        public TimeSpan OutstandedTimeMax { get; }

        public List<SubDepartmentEntity> SubDepartments { get; }

        /// <summary>
        /// Has no counterpart on the details entity; it comes only from a constructor argument and
        /// is false by default in the details-based constructor.
        /// </summary>
        public bool OutstandedCvz { get; }

        public long DeliveryTypeId { get; }

        public long? DestinationMarketId { get; }

        public string StoreRecipientName { get; }

        public EmployeeEntity AssigneeCvzEmployee { get; }

        /// <summary>
        /// Stored as passed and may be null; it is separate from the SubDepartments list of
        /// entities.
        /// </summary>
        public IList<long> SubDepartmentIds { get; }

        public bool IsCvz { get; }
    }
}
