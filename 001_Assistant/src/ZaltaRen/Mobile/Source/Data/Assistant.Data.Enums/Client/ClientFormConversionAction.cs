/*
 * Gives the action a client form conversion applies: show or hide a field.
 */
namespace Assistant.Data.Enums.ClientForm;

public enum ClientFormConversionAction
{
    None,
    Show,
    Hide
}
