/*
 * Gives the comparison a client form conversion uses: equal or not equal.
 */
namespace Assistant.Data.Enums.ClientForm;

public enum ClientFormConversionOperator
{
    None,
    Equal,
    NotEqual
}
