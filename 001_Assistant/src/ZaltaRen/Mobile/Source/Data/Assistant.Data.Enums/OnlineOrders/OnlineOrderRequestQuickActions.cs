/*
 * Quick actions that can be requested on an online order.
 */
namespace Assistant.Data.Enums.OnlineOrders;

public enum OnlineOrderRequestQuickActions
{
    None,
    TakeTask,
    TurnToWork,
    AssignEmployee,
    ChangeEmployee,
    CancelProcessing,
    Complete,
    CompleteNotPassed
}
