/*
 * Immutable result of an access check: whether access is granted, the Reason value behind the
 * decision and a message, all fixed by the constructor.
 */
using Assistant.Data.Enums.CheckAccess;

namespace Assistant.Data.Entities;

public class AccessAvailabilityEntity
{
    #region Properties

    public bool IsGranted { get; }

    public Reason Reason { get; }

    public string Message { get; }

    #endregion

    #region Constructor

    public AccessAvailabilityEntity(bool isGranted, Reason reason, string message)
    {
        IsGranted = isGranted;
        Reason = reason;
        Message = message;
    }

    #endregion
}
