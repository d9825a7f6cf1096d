namespace Assistant.Data.Enums.Services;

public enum ServicesSectionState
{
    Default,
    Enabled,
    Disabled,
    // a section whose prerequisites (the chosen sale documents) are filled: it can be edited
    Filled = Enabled
}
