/*
 * Online order payment statuses, each with a Description identifier.
 */
using System.ComponentModel;

namespace Assistant.Data.Enums.OnlineDocuments;

public enum OnlineOrderPaymentStatus
{
    [Description("OnlineOrdersNoCash")]
    NonCash,

    [Description("OnlineOrdersPaidNoCash")]
    PaidNonCash
}
