/*
 * Turns HTTP responses into either a deserialized DTO or an exception. A 401 or 404 is turned into
 * a typed exception by ResolveExceptionByStatusCode before any body is read. Other failures read
 * the body as an error DTO, which defaults to ErrorDto, and wrap it in an ApiException with the
 * numeric status code. Successful bodies are deserialized off the calling thread. Every member is
 * virtual so that subclasses can change how one step is handled.
 */
using RENRILIO.Data.Dtos;
using RENRILIO.Exceptions;
using RENRILIO.Extensions;

using Newtonsoft.Json;

using System.Net.Http;
using System.Threading.Tasks;

namespace RENRILIO.Rest
{
    public class HttpResponseMessageHandler : IHttpResponseMessageHandler
    {
        public virtual async Task<ApiException> ReturnApiExceptionAsync(HttpResponseMessage response)
        {
            // This is the response extension method, not the generic overload below.
            return await response.ReturnApiExceptionAsync<ErrorDto>();
        }

        public virtual async Task<ApiException> ReturnApiExceptionAsync<TErrorDto>(HttpResponseMessage response)
            where TErrorDto : IErrorDto
        {
            var content = await response.Content.ReadAsStreamAsync().ConfigureAwait(false);
            var error = content.DeserializeJson<TErrorDto>();
            // Message is null when the body deserializes to null, for example an empty body.
            var message = error?.ToString();
            // StatusCode holds the raw number, such as 500 for InternalServerError.
            var exception = new ApiException(message)
            {
                StatusCode = (int)response.StatusCode,
                Error = error,
            };

            return exception;
        }

        public virtual async Task<TDto> ReturnResultAsync<TDto>(HttpResponseMessage response)
            where TDto : class
        {
            return await ReturnResultAsync<TDto, ErrorDto>(response);
        }

        public virtual async Task<TDto> ReturnResultAsync<TDto, TErrorDto>(HttpResponseMessage response)
            where TDto : class
            where TErrorDto : IErrorDto
        {
            if (!response.IsSuccessStatusCode)
            {
                // Throws for 401 and 404. For any other code it returns, and execution falls
                // through to the error-body path.
                ResolveExceptionByStatusCode(response);

                // This calls the response extension, not this class's virtual
                // ReturnApiExceptionAsync. An override of that method therefore does not change
                // what this path throws.
                var exception = await response.ReturnApiExceptionAsync<TErrorDto>();
                throw exception;
            }

            var result = await DeserializeResponseAsync<TDto>(response);
            return result;
        }

        /// <summary>
        /// Unlike ReturnResultAsync, this never reads the body. A failure other than 401 or 404
        /// surfaces as the HttpRequestException from EnsureSuccessStatusCode.
        /// </summary>
        public virtual void EnsureSuccessResponse(HttpResponseMessage response)
        {
            if (response.IsSuccessStatusCode)
            {
                return;
            }

            ResolveExceptionByStatusCode(response);

            response.EnsureSuccessStatusCode();
        }

        protected virtual void ResolveExceptionByStatusCode(HttpResponseMessage response)
        {
            var request = response.RequestMessage;
            switch (response.StatusCode)
            {
                case System.Net.HttpStatusCode.Unauthorized:
                    // Null when the request carried no Authorization header.
                    var authorizationToken = request.Headers
                                                ?.Authorization
                                                ?.Parameter;

                    throw new UnauthorizedException(request.RequestUri.AbsoluteUri, authorizationToken);

                case System.Net.HttpStatusCode.NotFound:
                    throw new NotFoundException(request.RequestUri.AbsoluteUri, null);
            }
        }

        protected virtual async Task<TDto> DeserializeResponseAsync<TDto>(HttpResponseMessage response)
            where TDto : class
        {
            var readStream = await response.Content.ReadAsStreamAsync().ConfigureAwait(false);
            var stream = readStream;

            var tcs = new TaskCompletionSource<TDto>();
            // The JSON is parsed on a thread-pool thread. Any exception is stored in the
            // completion source instead of escaping the lambda.
            await Task.Run(() =>
            {
                try
                {
                    var result = stream.DeserializeJson<TDto>();
                    tcs.SetResult(result);
                }
                catch (System.Exception ex)
                {
                    tcs.SetException(ex);
                }
            });

            // Task.Run has already been awaited, so the source is complete and Result does not
            // block. A parse failure comes out wrapped in an AggregateException.
            return tcs.Task.Result;
        }
    }
}
