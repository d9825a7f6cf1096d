/*
 * Recognized scan code formats; Unknown is 0 and the default.
 */
namespace Assistant.Data.Enums.Scanner;

public enum ScanFormat
{
    Unknown,
    QR,
    Ean13
}
