/*
 * Supplies the app's string resources to the shared localization base and keeps the Strings
 * resource culture in step with culture changes.
 */
using System.Globalization;
using Assistant.Resources;
using RENRILIO.Localization.Facades;
using RENRILIO.Messengers;

namespace Assistant.Facades;

public class LocalizationFacade : LocalizationFacadeBase
{
	private List<string> supportedCultures;

	public override System.Resources.ResourceManager ResourceManager => Strings.ResourceManager;

	public LocalizationFacade(IMessenger messenger)
		: base(messenger)
	{
	}

	public override IEnumerable<string> GetSupportedCultures()
	{
		// Built on first call; "uk" is the only culture offered.
		if (supportedCultures is null)
		{
			supportedCultures = new List<string> { "uk" };
		}

		return supportedCultures;
	}

	protected override void OnCultureChanged(CultureInfo newCultureInfo)
	{
		// Later Strings lookups use this culture.
		Strings.Culture = newCultureInfo;
	}
}
