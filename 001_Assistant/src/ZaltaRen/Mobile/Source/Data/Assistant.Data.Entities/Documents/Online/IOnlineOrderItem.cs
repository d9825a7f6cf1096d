/*
 * Online order list item. It adds order and CVZ statuses, a primary quick action, acceptance,
 * closing and creation dates, overdue time, subdepartments and recipient fields. The acceptance
 * and closing dates are nullable, so an order may lack them.
 */
using System;
using System.Collections.Generic;
using Assistant.Data.Entities.Organization;
using Assistant.Data.Enums.OnlineDocuments;
using Assistant.Data.Enums.OnlineOrders;

namespace Assistant.Data.Entities.Documents.Online;

public interface IOnlineOrderItem : IDocumentItemEntity<OnlineOrderRequestQuickActions>
{
    /// <summary>
    /// Redeclared with new, so this hides the inherited Id. One public long Id property in a class
    /// satisfies both declarations.
    /// </summary>
    new long Id { get; }

    OnlineOrderDocumentStatus Status { get; }

    OnlineOrderCvzStatus StatusCvz { get; }

    OnlineOrderRequestQuickActions PrimaryQuickAction { get; }

    DateTimeOffset? DateOfAcception { get; }

    DateTimeOffset? DateOfClosing { get; }

    DateTimeOffset DocDateOfCreation { get; }
    
    string Comment { get; }

    /// <summary>
    /// Current and maximum overdue durations are both TimeSpan values, so callers can compare them
    /// directly.
    /// </summary>
    TimeSpan OutstandedTimeCurrent { get; }

    TimeSpan OutstandedTimeMax { get; }
    
    List<SubDepartmentEntity> SubDepartments { get; }
    
    bool IsCvz { get; }
    
    long? DestinationMarketId { get; }
    
    string StoreRecipientName { get; }
}
