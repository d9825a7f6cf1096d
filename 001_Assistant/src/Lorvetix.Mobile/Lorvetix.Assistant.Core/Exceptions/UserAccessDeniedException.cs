/*
 * Handled exception that can carry a deny Reason alongside its message.
 */
using System;
using Assistant.Data.Enums.CheckAccess;
using RENRILIO.Exceptions;

namespace Assistant.Exceptions;

public class UserAccessDeniedException : HandledException
{
    public UserAccessDeniedException(Exception exception)
        : base(exception)
    {
    }

    public UserAccessDeniedException(Exception exception, string message)
        : base(exception, message)
    {
    }

    public UserAccessDeniedException(string message)
        : base(message)
    {
    }

    public UserAccessDeniedException(Reason denyReason, string message)
        : base(message)
    {
        DenyReason = denyReason;
    }
    
    /// <summary>
    /// Only the Reason constructor sets this; the other three leave it at the enum's default value.
    /// </summary>
    public Reason DenyReason { get; }
}
