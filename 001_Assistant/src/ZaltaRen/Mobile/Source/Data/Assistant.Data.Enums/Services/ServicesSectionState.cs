namespace Assistant.Data.Enums.Services;

public enum ServicesSectionState
{
    Default,
    Enabled,
    Disabled,
    Filled
}
