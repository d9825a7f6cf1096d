/*
 * Kinds of value a client form field holds.
 */
namespace Assistant.Data.Enums.ClientForm;

public enum ClientFormFieldType
{
    String,
    Boolean,
    Double,
    Enumeration,
    Location,
    Company
}
