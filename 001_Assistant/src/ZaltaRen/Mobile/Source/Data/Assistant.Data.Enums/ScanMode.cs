namespace Assistant.Data.Enums
{
    public enum ScanMode
    {
        Basic,
        WithScanHistory
    }
}
