/*
 * Collection status of an order product; only None and Collected carry Description identifiers.
 */
using System.ComponentModel;

namespace Assistant.Data.Enums.OnlineOrders;

public enum OnlineOrderProductItemStatus
{
    [Description("OnlineOrderProductStatusToCollect")]
    None,

    NoStarted,

    InProgress,

    InProgressBlocked,

    [Description("OnlineOrderProductStatusCollected")]
    Collected,

    Refused
}
