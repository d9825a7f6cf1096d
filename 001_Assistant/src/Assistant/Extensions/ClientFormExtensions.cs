/*
 * Decides whether a client form field should be shown or hidden from an edit condition. The field
 * value is turned into a string and compared with the condition's IfValue. A match gives the
 * condition's action, and a mismatch gives its opposite.
 */
using Assistant.Data.Entities.Crm.ClientForm.Fields;
using Assistant.Data.Enums.ClientForm;

namespace Assistant.Extensions
{
    public static class ClientFormExtensions
    {
        /// <summary>
        /// Example: IfValue "Y", DoAction Show, operator Equal; a true field gives "Y", so Show,
        /// and false gives "N", so Hide. Any operator other than Equal or NotEqual gives None.
        /// </summary>
        public static ClientFormConversionAction GetDoAction(this ClientFormEditConditionEntity condition,
            object fieldValue)
        {
            return condition.IfValueOperation switch
            {
                ClientFormConversionOperator.Equal => condition.Equal(fieldValue),
                ClientFormConversionOperator.NotEqual => condition.NotEqual(fieldValue),
                _ => ClientFormConversionAction.None
            };
        }

        /// <summary>
        /// Show and Hide swap; every other action, None included, maps to None.
        /// </summary>
        public static ClientFormConversionAction RevertDoAction(this ClientFormConversionAction doAction)
        {
            return doAction switch
            {
                ClientFormConversionAction.Show => ClientFormConversionAction.Hide,
                ClientFormConversionAction.Hide => ClientFormConversionAction.Show,
                _ => ClientFormConversionAction.None
            };
        }

        public static ClientFormConversionAction Equal(this ClientFormEditConditionEntity condition, object fieldValue)
        {
            if (ValueToString(fieldValue) == condition.IfValue)
            {
                return condition.DoAction;
            }

            return condition.DoAction.RevertDoAction();
        }

        public static ClientFormConversionAction NotEqual(this ClientFormEditConditionEntity condition, object fieldValue)
        {
            if (ValueToString(fieldValue) != condition.IfValue)
            {
                return condition.DoAction;
            }

            return condition.DoAction.RevertDoAction();
        }

        /// <summary>
        /// Booleans become "Y" or "N", null stays null and so matches only a null IfValue, and
        /// other values use ToString. The == comparison on strings is ordinal and case-sensitive.
        /// </summary>
        private static string ValueToString(object field)
        {
            return field is bool b
                ? (b 
                    ? "Y" 
                    : "N")
                : field?.ToString();
        }
    }
}
