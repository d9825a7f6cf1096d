/*
 * Lists the client form actions that select or deselect all entries.
 */
using System.ComponentModel;

namespace Assistant.Data.Enums.ClientForm;

public enum ClientFormContextActionType
{
    [Description("ChooseAllText")]
    SelectAll,
    [Description("CancelSelected")]
    DeselectAll
}
