/*
 * Lists the option kinds. Members from InfoBanner to Separator carry a MoreOptionCategory that
 * places them in a group on the More screen, and most of them also carry a title key. The
 * remaining members from Subtraction onward carry no attribute, so any lookup of their category or
 * title finds none.
 */
using System.ComponentModel;
using Assistant.Attributes;

namespace Assistant.Data.Enums;

public enum OptionType
{
    /// <summary>
    /// InfoBanner, Profile and Market fall in category None, outside the titled groups.
    /// </summary>
    [MoreOptionCategory(OptionCategory.None)]
    InfoBanner,
    [MoreOptionCategory(OptionCategory.None)]
    Profile,
    [Description("MyMarket")]
    [MoreOptionCategory(OptionCategory.None)]
    Market,
    [Description("AppLanguageTitle")]
    [MoreOptionCategory(OptionCategory.Quick)]
    Language,
    [Description("AppManual")]
    [MoreOptionCategory(OptionCategory.Quick)]
    AppManual,
    [Description("AppHelp")]
    [MoreOptionCategory(OptionCategory.Quick)]
    AppHelp,
    [Description("Vacancies")]
    [MoreOptionCategory(OptionCategory.Quick)]
    Vacancies,
    [Description("OneTimePasscode")]
    [MoreOptionCategory(OptionCategory.Quick)]
    TOtp,
    [Description("PreferredPriceTags")]
    [MoreOptionCategory(OptionCategory.PriceTag)]
    PreferredPriceTags,
    [Description("DocumentListTitle")]
    [MoreOptionCategory(OptionCategory.PriceTag)]
    PriceTagsList,
    [Description("AppCreatePriceTagTitle")]
    [MoreOptionCategory(OptionCategory.PriceTag)]
    CreatePriceTag,
    [Description("AppTransportDocumentsTitle")]
    [MoreOptionCategory(OptionCategory.TransportServices)]
    TransportDocumentsList,
    [Description("TransportDocumentsPreCalculationTabTitle")]
    [MoreOptionCategory(OptionCategory.TransportServices)]
    PreCalculateTransportDocument,
    [Description("ClientFormTitle")]
    [MoreOptionCategory(OptionCategory.ClientForm)]
    BuyerProfile,
    /// <summary>
    /// Separator has a category but no title key.
    /// </summary>
    [MoreOptionCategory(OptionCategory.None)]
    Separator,
    /// <summary>
    /// From here on no member has a category or a description.
    /// </summary>
    Subtraction,
    Addition,
    Multiplication,
    Discount,
    Settings,
    NumericalDivision,
    BarcodePrinting,
    FilterList,
    DeleteGoodItem,
    Option,
    CopyTo,
    CopyFrom
}
