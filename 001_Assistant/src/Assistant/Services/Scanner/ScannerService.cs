/*
 * Submits a scanned bar or vendor code to the scanner endpoint and returns what the server found.
 * Lookup failures are translated into product-specific exceptions that carry the scanned code. The
 * request is a JSON POST sent with the device-id header.
 */
using Assistant.Data.Dtos.Scanner;
using Assistant.Exceptions;
using RENRILIO.Exceptions;
using RENRILIO.Extensions;
using RENRILIO.Reporting;
using RENRILIO.Rest;
using Newtonsoft.Json;
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Assistant.Common;
using Assistant.Data.Dtos;
using Assistant.Data.Dtos.Sys.Verifications;
using Assistant.Data.Dtos.Sys.Profiles;

namespace Assistant.Services.Scanner
{
    public class ScannerService : RenrilioRestService, IScannerService
    {
        public async Task<ScanOutputDto> ScanAsync(ScanRequestDto scanRequestDto, CancellationToken cancellationToken)
        {
            RenrilioLogger.Trace<IScannerService>();

            var headers = RequestHeadersConstants.DeviceIdRequestHeader;
            var content = new StringContent(JsonConvert.SerializeObject(scanRequestDto), Encoding.UTF8, "application/json");
            var result = await RestClient.SendAsync(HttpMethod.Post, "/api/v2/scanner/scan", headers, content, cancellationToken);

            // Only reading the result is guarded, so an exception from SendAsync itself passes up
            // unchanged.
            try
            {
                return await result.ReturnResultAsync<ScanOutputDto, ErrorDto>();
            }
            catch (NotFoundException exception)
            {
                throw new ProductNotFoundException(scanRequestDto.BarOrVendorCode, exception);
            }
            catch (ApiException ex)
            {
                // A 422 reported as a generic ApiException is handled like an
                // UnprocessableEntityException below. Any other status is rethrown with its
                // original stack trace.
                if (ex.StatusCode == (int)HttpStatusCode.UnprocessableEntity)
                {
                    throw new ProductIsAutException(scanRequestDto.BarOrVendorCode, ex);
                }

                throw;
            }
            catch (UnprocessableEntityException ex)
            {
                throw new ProductIsAutException(scanRequestDto.BarOrVendorCode, ex);
            }
        }
    }
}
