/*
 * Sets user permissions as bit flags, one bit per permission, from bit 0 to bit 17. None is 0.
 * Several permissions combine with the bitwise OR operator. For example, DocumentRead |
 * DocumentWrite is 2 | 4 = 6, and HasFlag(DocumentWrite) on 6 returns true.
 */
using System;

namespace Assistant.Data.Entities.User;

[Flags]
public enum UserAccessPermission
{
    None = 0,
    ScannerHistoryReadwrite = 1 << 0,
    DocumentRead = 1 << 1,
    DocumentWrite = 1 << 2,
    PriceLabelRead = 1 << 3,
    PriceLabelWrite = 1 << 4,
    StockRead = 1 << 5,
    OnlineOrderRead = 1 << 6,
    OnlineOrderWrite = 1 << 7,
    OnlineOrderAssignEmployee = 1 << 8,
    OnlineOrderCancelProcessing = 1 << 9,
    OnlineOrderComplete = 1 << 10,
    OnlineOrderCompleteAtStore = 1 << 11,
    OnlineOrderTakeToWork = 1 << 12,
    OnlineOrderTurnToWork = 1 << 13,
    BuyerProfileRead = 1 << 14,
    BuyerProfileWrite = 1 << 15,
    ServiceDocumentRead = 1 << 16,
    ServiceDocumentWrite = 1 << 17
}
