/*
 * Every extension method forwards to a response handler that is resolved again on each call,
 * because the property body runs on every access; without a container or a registration, a new
 * default HttpResponseMessageHandler is used. DeserializeJson reads JSON directly from a stream
 * with Newtonsoft's default serializer settings.
 */
using System.IO;
using System.Net.Http;
using Newtonsoft.Json;
using RENRILIO.Data.Dtos;
using RENRILIO.Exceptions;
using RENRILIO.IoC.Abstract;
using RENRILIO.Rest;

namespace RENRILIO.Extensions;

/// <summary>
/// Reads responses with the <see cref="IHttpResponseMessageHandler"/> registered in the container
/// (the app's own handler when it registers one).
/// </summary>
public static class HttpResponseMessageExtensions
{
    /// <summary>
    /// A null container makes the comparison null == true, which is false, so that case also falls
    /// back to the default handler.
    /// </summary>
    private static IHttpResponseMessageHandler ResponseMessageHandler =>
        BaseCompositionRoot.Container?.TryResolve(out IHttpResponseMessageHandler handler) == true
            ? handler
            : new HttpResponseMessageHandler();

    public static Task<TDto> ReturnResultAsync<TDto>(this HttpResponseMessage response)
        where TDto : class
        => ResponseMessageHandler.ReturnResultAsync<TDto>(response);

    public static Task<TDto> ReturnResultAsync<TDto, TErrorDto>(this HttpResponseMessage response)
        where TDto : class
        where TErrorDto : IErrorDto
        => ResponseMessageHandler.ReturnResultAsync<TDto, TErrorDto>(response);

    public static void EnsureSuccessResponse(this HttpResponseMessage response)
        => ResponseMessageHandler.EnsureSuccessResponse(response);

    public static Task<ApiException> ReturnApiExceptionAsync<TErrorDto>(this HttpResponseMessage response)
        where TErrorDto : IErrorDto
        => ResponseMessageHandler.ReturnApiExceptionAsync<TErrorDto>(response);

    public static T DeserializeJson<T>(this Stream stream)
    {
        // Disposing the readers also disposes the given stream, so the caller cannot reuse it
        // afterwards.
        using var streamReader = new StreamReader(stream);
        using var jsonReader = new JsonTextReader(streamReader);
        // An empty stream yields default(T), which is null for reference types.
        return JsonSerializer.CreateDefault().Deserialize<T>(jsonReader);
    }
}
