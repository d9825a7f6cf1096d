/*
 * A handled exception for API failures that carries the HTTP status code and an optional error
 * DTO.
 */
using RENRILIO.Data.Dtos;

namespace RENRILIO.Exceptions;

public class ApiException : HandledException
{
    public ApiException(string message)
        : base(message)
    {
    }

    public int StatusCode { get; set; }

    public IErrorDto Error { get; set; }
}
