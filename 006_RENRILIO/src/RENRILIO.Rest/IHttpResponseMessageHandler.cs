/*
 * A contract for reading HTTP responses into DTOs, for building an ApiException with a typed error
 * body, and for checking that a response succeeded.
 */
using RENRILIO.Data.Dtos;
using RENRILIO.Exceptions;

using System.Net.Http;
using System.Threading.Tasks;

namespace RENRILIO.Rest
{
    public interface IHttpResponseMessageHandler
    {
        Task<ApiException> ReturnApiExceptionAsync<TErrorDto>(HttpResponseMessage response)
            where TErrorDto : IErrorDto;

        Task<TDto> ReturnResultAsync<TDto>(HttpResponseMessage response)
            where TDto : class;

        /// <summary>
        /// Takes the error DTO type as well, in the same way ReturnApiExceptionAsync does.
        /// </summary>
        Task<TDto> ReturnResultAsync<TDto, TErrorDto>(HttpResponseMessage response)
            where TDto : class
            where TErrorDto : IErrorDto;

        void EnsureSuccessResponse(HttpResponseMessage response);
    }
}
