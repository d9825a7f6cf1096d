/*
 * Shows an enum value as the text returned by its GetDescription extension.
 */
using System;
using Assistant.Extensions;
using RENRILIO.Converters;

namespace Assistant.Converters
{
	public class EnumToStringPresentationConverter : GenericConverter<Enum, string>
	{
		public EnumToStringPresentationConverter()
			: base(Convert)
		{
		}

		private static string Convert(Enum value)
		{
			return value.GetDescription();
		}
	}
}
