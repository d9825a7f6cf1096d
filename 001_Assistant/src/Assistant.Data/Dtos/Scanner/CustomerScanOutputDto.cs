/*
 * Extends the base scan output with a customer bio payload.
 */
using Assistant.Data.Dtos.Customers;

namespace Assistant.Data.Dtos.Scanner;

public class CustomerScanOutputDto : ScanOutputDto
{
    public CustomerBioDto Customer { get; set; }
}
