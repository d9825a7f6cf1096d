/*
 * Input control kinds for a service property.
 */
namespace Assistant.Data.Enums.Services;

public enum PropertyInputType
{
    Autocomlete,
    Text,
    Amount,
    Quantity,
    DateTime,
    CheckBox
}
