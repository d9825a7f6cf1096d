/*
 * Online order categories across creation, reservation, fulfilment, rejection and Cvz stages;
 * values are implicit from 0 in declared order, so reordering changes them.
 */
namespace Assistant.Data.Enums.OnlineDocuments;

public enum OnlineOrderCategory
{
    New,
    NewOrder,
    EditOrder,
    ReservedOrder,
    PartiallyProcessedOrder,
    DeviceReservation,
    CreatedOrder,
    FulfilledByPos,
    FulfilledByRetailStore,
    FulfilledByWechat,
    PartiallyFulfilledByPos,
    PartiallyFulfilledByWechat,
    RejectedOrder,
    ManuallyRejectedOrder,
    TransferToCVZ,
    WaitingForAcceptionCvz,
    WaitingForDeployCvz,
    OutstandedCvz,
    CompletedCvz
}
