/*
 * Wraps an OptionType for display, with its category derived at construction. SeparatorTypeItem is
 * the separator option with the presentation override left off.
 */
using Assistant.Data.Enums;
using Assistant.Extensions;

namespace Assistant.Data.Application.OptionTypes
{
	/// <summary>
	/// A custom view model for <see cref="OptionType"/>.
	/// </summary>
	public class OptionTypeItem
	{
		public OptionTypeItem(OptionType optionType, bool shouldOverridePresentationAttribute = false)
		{
			OptionType = optionType;
			ShouldOverridePresentationAttribute = shouldOverridePresentationAttribute;
			// Category is computed once here from the option type and is never recomputed, since
			// all properties are get-only.
			Category = optionType.GetOptionCategory();
		}

		public OptionType OptionType { get; }

		public bool ShouldOverridePresentationAttribute { get; }

		public OptionCategory Category { get; }
	}

	public class SeparatorTypeItem : OptionTypeItem
	{
		public SeparatorTypeItem()
			: base(OptionType.Separator)
		{
		}
	}
}
