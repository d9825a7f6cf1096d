/*
 * Attribute that tags a member with an option category, stored as given.
 */
using Assistant.Data.Enums;

namespace Assistant.Attributes
{
	public class MoreOptionCategoryAttribute : System.Attribute
    {
        /// <summary>
        /// Leaving out the argument records OptionCategory.None.
        /// </summary>
        public MoreOptionCategoryAttribute(OptionCategory optionCategory = OptionCategory.None)
        {
            OptionCategory = optionCategory;
        }

        public OptionCategory OptionCategory { get; }
    }
}
