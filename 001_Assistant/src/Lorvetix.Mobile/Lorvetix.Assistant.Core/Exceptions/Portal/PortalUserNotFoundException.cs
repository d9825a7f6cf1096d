/*
 * Handled exception that must wrap an inner exception, with an optional message passed to the
 * base.
 */
using System;
using RENRILIO.Exceptions;

namespace Assistant.Exceptions.Portal;

public class PortalUserNotFoundException : HandledException
{
public PortalUserNotFoundException(System.Exception exception) : base(exception)
{
}

public PortalUserNotFoundException(System.Exception exception, string message) : base(exception, message)
{
}
}
