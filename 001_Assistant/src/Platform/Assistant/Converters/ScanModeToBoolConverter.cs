/*
 * Converts a scan mode to a flag: Basic gives true, WithScanHistory gives false, and any other
 * value throws ArgumentException.
 */
using System;
using Assistant.Data.Enums;
using RENRILIO.Converters;

namespace Assistant.Converters
{
	public class ScanModeToBoolConverter : GenericConverter<ScanMode, bool>
	{
		public ScanModeToBoolConverter()
			: base(Convert)
		{
		}

		public static bool Convert(ScanMode scanMode)
		{
			return scanMode switch
			{
				ScanMode.Basic => true,
				ScanMode.WithScanHistory => false,
				_ => throw new ArgumentException($"{nameof(scanMode)}")
			};
		}
	}
}
