/*
 * Declares a single operation that turns a scan request DTO into scan output.
 */
using System.Threading;
using System.Threading.Tasks;
using Assistant.Data.Dtos.Scanner;

namespace Assistant.Services.Scanner;

public interface IScannerService
{
    Task<ScanOutputDto> ScanAsync(ScanRequestDto scanRequestDto, CancellationToken cancellationToken);
}
