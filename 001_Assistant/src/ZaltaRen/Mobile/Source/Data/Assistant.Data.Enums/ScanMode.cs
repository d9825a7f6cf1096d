/*
 * Lists the scan modes. WithoutScanHistory is another name for Basic, value 0.
 */
namespace Assistant.Data.Enums
{
    public enum ScanMode
    {
        Basic,
        WithScanHistory,
        ProductMove,
        WithoutScanHistory = Basic
    }
}
