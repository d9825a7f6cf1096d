/*
 * ApiException subtype built from a message alone; it adds no members.
 */
using RENRILIO.Exceptions;

namespace Assistant.Exceptions;

public class BadRequestException: ApiException
{
    public BadRequestException(string message) : base(message) { }
}
