/*
 * Turns an error response into a typed exception. The base handler first builds an ApiException
 * with the parsed error body, then the body's type picks a mapper for generic, portal or CRM
 * errors. Each mapper either throws a specific exception itself or returns one that
 * ReturnApiExceptionAsync throws, so that method never completes normally. Bodies of any other
 * type rethrow the base ApiException unchanged. Portal errors are matched by error code, error
 * name and fixed English text fragments, and parts of that text are placed into localized resource
 * strings.
 */
using CheckAccess = Assistant.Data.Enums.CheckAccess;
using ErrorDto = Assistant.Data.Dtos.ErrorDto;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Assistant.Data.Dtos;
using Assistant.Data.Dtos.Crm;
using Assistant.Data.Enums;
using Assistant.Exceptions;
using Assistant.Exceptions.Portal;
using Assistant.Extensions;
using Assistant.Resources;
using RENRILIO.Authorization.Exceptions;
using RENRILIO.Data.Dtos;
using RENRILIO.Exceptions;
using RENRILIO.Extensions;
using RENRILIO.Rest;

using Newtonsoft.Json;

namespace Assistant.Rest.Handlers;

public class AssistantHttpResponseMessageHandler : HttpResponseMessageHandler
{
    public override async Task<ApiException> ReturnApiExceptionAsync<TErrorDto>(HttpResponseMessage response)
    {
        var apiException = await Task.Run(async () => await base.ReturnApiExceptionAsync<TErrorDto>(response));

        switch (apiException.Error)
        {
            case ErrorDto:
                throw HandleErrorDtoThenThrow(apiException, response);
            case PortalErrorDto:
                throw HandlePortalErrorDtoThenThrow(apiException);
            case CrmErrorDto:
                throw HandleCrmErrorDtoThenThrow(apiException);
        }

        throw apiException;
    }

    /// <summary>
    /// Joins the CRM message lines, each followed by a newline. If the joined text contains the
    /// fixed Ukrainian phrase (compared ignoring case), a not-allowed exception with a localized
    /// text is thrown. Otherwise a not-found exception carries the joined text, or the ApiException
    /// message when the list is null or empty.
    /// </summary>
    private HandledException HandleCrmErrorDtoThenThrow(ApiException apiException)
    {
        var errorMessage = apiException.Message;

        if (apiException.Error is CrmErrorDto crmErrorDto && crmErrorDto.Message != null && crmErrorDto.Message.IsNotEmpty())
        {
            var stringBuilder = new StringBuilder();

            foreach (var message in crmErrorDto.Message)
            {
                stringBuilder.AppendLine(message);
            }

            errorMessage = stringBuilder.ToString();

            if (errorMessage.Contains(
                    "не знайдено або недостатньо прав",
                    System.StringComparison.InvariantCultureIgnoreCase))
            {
                throw new CrmUserClientFormNotAllowedException(
                    Strings.CrmUserClientFormNotAllowedMessageText);
            }
        }

        throw new CrmUserClientFormNotFoundException(errorMessage);
    }

    private HandledException HandlePortalErrorDtoThenThrow(ApiException apiException)
    {
        // A non-portal body is returned unchanged, and the caller then throws it.
        if (apiException.Error is not PortalErrorDto portalErrorDto) return apiException;

        // ErrorMessage holds a JSON-encoded ErrorDto whose own ErrorMessage may again be JSON, so
        // it is parsed twice. If the nested parse fails, the first result is kept. Only the nested
        // parse sits inside the try.
        var parsedErrorMessage = JsonConvert.DeserializeObject<ErrorDto>(portalErrorDto.ErrorMessage);

        if (parsedErrorMessage?.ErrorMessage is not null)
        {
            try
            {
                parsedErrorMessage = JsonConvert.DeserializeObject<ErrorDto>(parsedErrorMessage.ErrorMessage);
            }
            catch (JsonReaderException)
            {
                //do nothing
            }
            catch (System.Exception)
            {
                //do nothing
            }
        }

        
        switch (portalErrorDto.ErrorCode)
        {
            // Code 10000 with name app_err_default: the text after the matched phrase is formatted
            // into the localized message, so "Incorrect verificationCode. FailuresCount 2"
            // supplies "2".
            case 10000:
            {
                if (portalErrorDto.ErrorName == "app_err_default")
                {
                    var incorrectVerificationCodePattern = "Incorrect verificationCode. FailuresCount ";

                    if (parsedErrorMessage?.ErrorMessage?.Contains(incorrectVerificationCodePattern) == true)
                    {
                        var infoString = GetInfoStringFromErrorMessage(incorrectVerificationCodePattern, parsedErrorMessage);

                        return new IncorrectVerificationCodeException(
                            apiException,
                            string.Format(Strings.PasswordResetIncorrectVerificationCodeMessage, infoString));
                    }

                    var userBannedPattern = "is banned to ";

                    if (parsedErrorMessage?.ErrorMessage?.Contains(userBannedPattern) == true)
                    {
                        var infoString = GetInfoStringFromErrorMessage(userBannedPattern, parsedErrorMessage);

                        return new PasswordResetUserBannedException(
                            apiException,
                            string.Format(Strings.PasswordResetUserBannedMessage, infoString));
                    }
                }

                break;
            }
            // Code 101404 with name sys_com_auth_user: the first run of digits in parentheses is
            // shown as a phone number with a leading plus, so "User (123) was not found." gives
            // "+123" in the localized text. Without such digits, the server text is used as is.
            case 101404:
            {
                if (portalErrorDto.ErrorName == "sys_com_auth_user")
                {
                    var incorrectVerificationCodePattern = "was not found.";

                    if (parsedErrorMessage?.ErrorMessage?.Contains(incorrectVerificationCodePattern) == true)
                    {
                        var originalErrorMessage = parsedErrorMessage.ErrorMessage;
                        var match = Regex.Match(parsedErrorMessage.ErrorMessage, @"\((\d+)\)");

                        if (match.Success)
                        {
                            var number = match.Groups[1].Value;
                            originalErrorMessage = string.Format(Strings.AppPasswordResetInvalidPhone, "+" + number);
                        }
                        
                        return new PortalUserNotFoundException(apiException, originalErrorMessage);
                    }
                }

                break;
            }
        }

        // Any other code, name or text falls through to the unchanged ApiException.
        return apiException;
    }
    
    private HandledException HandleErrorDtoThenThrow(ApiException apiException, HttpResponseMessage response)
    {
        // A 500 is reported with only the request URL and status code; the parsed error body is
        // dropped.
        if (response.StatusCode == HttpStatusCode.InternalServerError)
        {
            return new ApiException(response.RequestMessage?.RequestUri?.AbsoluteUri)
            {
                StatusCode = (int)response.StatusCode
            };
        }

        var errorDto = (ErrorDto)apiException.Error;
        var requestUri = response.RequestMessage.RequestUri.AbsoluteUri;

        // A 422 bypasses the type mapping and is thrown here with the server's message.
        if (response.StatusCode == HttpStatusCode.UnprocessableEntity)
        {
            throw new UnprocessableEntityException(errorDto.ErrorMessage);
        }

        // Listed types such as NOT_FOUND_ERROR, and any unlisted type, return the original
        // ApiException. Arms are tried in order, so BAD_REQUEST_ERROR becomes
        // ValidationFailedException only when validation errors exist. Otherwise it becomes a
        // BadRequestException that keeps the error body and status code.
        return errorDto.ErrorType switch
        {
            ErrorType.PROFILE_MARKET_NOT_SET => new MarketNotSetException(requestUri),
            ErrorType.POTAMUS_PROFILE_NOT_EXIST => new UserAccessDeniedException(CheckAccess.Reason.PotamusAccountAbsence, requestUri),
            ErrorType.AUTH_ERROR => new AuthorizationException(apiException.Message, apiException),
            ErrorType.DOCUMENT_CHANGE_STATUS_ERROR => new DocumentFailedToChangeStatusException(requestUri, apiException, errorDto.ErrorMessage),
            ErrorType.DOCUMENT_CHANGE_CONFLICT_ERROR => new DocumentFailedToUpdateException(requestUri, apiException, errorDto.ErrorMessage),
            ErrorType.ACCESS_DENIED_PERMISSION => new UserAccessDeniedException(CheckAccess.Reason.PotamusAccountAbsence, requestUri),
            ErrorType.MOBILE_APP_VERSION_OUTDATE => new UserAccessDeniedException(CheckAccess.Reason.AppVersionOutDate, requestUri),
            ErrorType.GOOD_LOCK_BY_AUT_ERROR => apiException,
            ErrorType.NOT_FOUND_ERROR => apiException,
            ErrorType.KERNEL_ERROR => apiException,
            ErrorType.ALL_GOODS_WITHOUT_WDC => apiException,
            ErrorType.BAD_REQUEST_ERROR when errorDto.ValidationErrors.IsNotEmpty() => new ValidationFailedException(
                apiException, errorDto.ValidationErrors),
            ErrorType.BAD_REQUEST_ERROR => new BadRequestException(errorDto?.ErrorMessage ?? apiException.Message)
            {
                Error = apiException.Error,
                StatusCode = apiException.StatusCode
            },
            _ => apiException
        };
    }

    /// <summary>
    /// Returns the rest of the message after the first occurrence of pattern, e.g. "is banned to "
    /// on "A is banned to B" gives "B". When the pattern is absent, the whole message is returned.
    /// </summary>
    private static string GetInfoStringFromErrorMessage(string pattern, ErrorDto errorDto)
    {
        if (errorDto.ErrorMessage.Contains(pattern))
        {
            var resultIndex = errorDto.ErrorMessage.IndexOf(pattern, System.StringComparison.InvariantCultureIgnoreCase);
            return errorDto.ErrorMessage.Substring(resultIndex + pattern.Length, errorDto.ErrorMessage.Length - resultIndex - pattern.Length);
        }

        return errorDto.ErrorMessage;
    }
}
