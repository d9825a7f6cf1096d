using System.ComponentModel;

namespace Assistant.Data.Enums;

/// <summary>
/// Lists the groups of the More screen with their title keys. None, value 0, is for entries that
/// have no titled group.
/// </summary>
public enum OptionCategory
{
    None = 0,
    [Description("MoreQuickAccess")]
    Quick = 1,
    [Description("DocumentTypePriceLabelText")]
    PriceTag = 2,
    [Description("BuyerProfileTitle")]
    ClientForm = 3,
    [Description("TransportServicesTitle")]
    TransportServices = 4
}
