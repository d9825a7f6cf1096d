/*
 * Resolves localization ids to localized text using the culture currently set on the Strings
 * resources.
 */
using System.Globalization;
using Assistant.Resources;
using RENRILIO.Localization.Converters;

namespace Assistant.Converters
{
	public class LocalizationIdToLocalizedValueConverter : LocalizationIdToLocalizedValueBaseConverter
	{
		public override CultureInfo CultureInfo => Strings.Culture;
	}
}
