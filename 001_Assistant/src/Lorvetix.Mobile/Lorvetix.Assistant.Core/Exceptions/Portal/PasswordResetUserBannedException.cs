/*
 * Handled exception whose parameterless form takes its message from the localized resource string,
 * while the other two wrap an inner exception.
 */
using System;
using Assistant.Resources;
using RENRILIO.Exceptions;

namespace Assistant.Exceptions.Portal;

public class PasswordResetUserBannedException : HandledException
{
    public PasswordResetUserBannedException() : base(Strings.PasswordResetUserBannedMessage)
    {
    }

    public PasswordResetUserBannedException(Exception exception) : base(exception)
    {
    }

    public PasswordResetUserBannedException(Exception exception, string message) : base(exception, message)
    {
    }
}
