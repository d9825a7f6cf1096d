/*
 * Raw scanned code with its format; leaving out the format argument records ScanFormat.Unknown.
 */
using Assistant.Data.Enums.Scanner;

namespace Assistant.Data.Entities.Scanner
{
    public class ScanResultEntity
    {
        public ScanResultEntity(string code, ScanFormat format = ScanFormat.Unknown)
        {
            Code = code;
            Format = format;
        }

        public string Code { get; }
        public ScanFormat Format { get; }
    }
}
