/*
 * What a scanned code refers to: a good, a customer, or unknown.
 */
namespace Assistant.Data.Enums.Scanner;

public enum ScanEntityType
{
    Unknown,
    Good,
    Customer
}
