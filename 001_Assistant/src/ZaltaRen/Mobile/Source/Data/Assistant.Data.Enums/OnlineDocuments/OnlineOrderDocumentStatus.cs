/*
 * Online order statuses, each carrying a Description attribute with a text identifier; New is 0
 * and the default.
 */
using System.ComponentModel;

namespace Assistant.Data.Enums.OnlineDocuments;

public enum OnlineOrderDocumentStatus
{
    [Description("OnlineOrdersNewOrders")]
    New,

    [Description("OnlineOrdersInWork")]
    InProgress,

    [Description("OnlineOrdersCompleted")]
    Completed,

    [Description("OnlineOrdersCanceledByBuyer")]
    CompletedNotPassed,

    [Description("OnlineOrdersCanceled")]
    Deleted
}
