/*
 * An error-level exception whose message says that the named value should not be null.
 */
namespace RENRILIO.Exceptions;

public class ShouldNotBeNullException : HandledException
{
    public ShouldNotBeNullException(string name)
        : base($"{name} should not be null.")
    {
    }
}
