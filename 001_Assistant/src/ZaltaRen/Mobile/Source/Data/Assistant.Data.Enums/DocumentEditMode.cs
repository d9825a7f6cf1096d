/*
 * Gives the document editing mode. Edit is another name for Regular, value 0.
 */
namespace Assistant.Data.Enums;

public enum EditingMode
{
    Regular,
    Duplicate,
    Edit = Regular
}
