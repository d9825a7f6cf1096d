/*
 * Handled exception that can also carry the MAUI permission involved.
 */
using System;
using RENRILIO.Exceptions;

namespace Assistant.Exceptions;

public class PermissionDeniedException : HandledException
{
    public PermissionDeniedException(Exception exception)
        : base(exception)
    {
    }

    public PermissionDeniedException(Exception exception, string message)
        : base(exception, message)
    {
    }

    public PermissionDeniedException(string message)
        : base(message)
    {
    }
    
    /// <summary>
    /// No constructor assigns this, so it stays null unless the code that throws sets it after
    /// construction.
    /// </summary>
    public Microsoft.Maui.ApplicationModel.Permissions.BasePermission Permission { get; set; }
}
