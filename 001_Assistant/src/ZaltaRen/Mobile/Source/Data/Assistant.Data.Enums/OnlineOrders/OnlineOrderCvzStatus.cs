/*
 * Cvz stages of an online order; None is explicitly 0 and the others follow as 1 to 3, each with a
 * Description identifier.
 */
using System.ComponentModel;

namespace Assistant.Data.Enums.OnlineOrders;

public enum OnlineOrderCvzStatus
{
    [Description("OnlineOrderCvzStatusNoneText")]
    None = 0,

    [Description("OnlineOrderCvzStatusWaitingForAcceptionText")]
    WaitingForAcception,

    [Description("OnlineOrderCvzStatusWaitingForDeployText")]
    WaitingForDeploy,

    [Description("OnlineOrderCvzStatusCompletedText")]
    Completed
}
