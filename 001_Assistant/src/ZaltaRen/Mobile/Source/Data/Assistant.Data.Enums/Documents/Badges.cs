/*
 * Lists badge kinds as a flags enum with a description key and a colour pair on most members. In
 * each pair the first value is the background colour and the second is the text colour; Aot's
 * FDE1DF/F44336 match ProductAotBgColor and ProductAotTextColor. Positive members use one bit
 * each, so Paid | NonCash is 256 | 64 = 320.
 */
using System;
using System.ComponentModel;
using Assistant.Attributes;

namespace Assistant.Data.Enums;

[Flags]
public enum Badges
{
    /// <summary>
    /// These three values are negative. In two's complement -2 has every bit set except bit 0, so
    /// these values overlap the single-bit members when combined or tested with HasFlag.
    /// </summary>
    [Description("OnlineOrdersDeliveryBadgeTransportService")]
    [ColorHexString("#E4E5F8", "#5D77C0")]
    DeliveryService = -4,

    [Description("OnlineOrdersDeliveryBadgeToClient")]
    [ColorHexString("#E4E5F8", "#5D77C0")]
    ToClient = -3,

    [Description("OnlineOrdersSelfPickup")]
    [ColorHexString("#E4E5F8", "#5D77C0")]
    SelfPickup = -2,

    /// <summary>
    /// None is bit 0, value 1, not zero, so it combines with other flags like any other bit.
    /// </summary>
    None = 1 << 0,

    /// <summary>
    /// The background and text colours are both white.
    /// </summary>
    [ColorHexString("#FFFFFF", "#FFFFFF")]
    Comment1C = 1 << 1,

    [Description("ERecoveryShort")]
    [ColorHexString("#E8EBEE", "#000000")]
    ERecovery = 1 << 2,

    [ColorHexString("#FFEB99", "#000000")]
    Vtm = 1 << 3,

    [Description("TransportDocumentsWeightVolumeTitle")]
    [ColorHexString("#FDE1DF", "#F44336")]
    NoWeightVolume = 1 << 4,

    [Description("AOTShort")]
    [ColorHexString("#FDE1DF", "#F44336")]
    Aot = 1 << 5,
    
    [Description("OnlineOrdersNoCash")]
    [ColorHexString("#E3F9E7", "#389F86")]
    NonCash = 1 << 6,

    [Description("OnlineOrdersPaidNoCash")]
    [ColorHexString("#E3F9E7", "#389F86")]
    PaidNonCash = 1 << 7,

    [Description("OnlineOrdersPaid")]
    [ColorHexString("#E3F9E7", "#389F86")]
    Paid = 1 << 8,

    [Description("OnlineOrdersFUa")]
    [ColorHexString("#DAEBFF", "#5D77C0")]
    FUa = 1 << 9,
    
    [Description("OnlineOrdersTov27")]
    [ColorHexString("#DAEBFF", "#5D77C0")]
    Tov27 = 1 << 10,

    [Description("OnlineOrdersPharma")]
    [ColorHexString("#DAEBFF", "#5D77C0")]
    Pharma = 1 << 11,

    /// <summary>
    /// This uses the same description key as SelfPickup.
    /// </summary>
    [Description("OnlineOrdersSelfPickup")]
    [ColorHexString("#DAEBFF", "#5D77C0")]
    DeliveryType = 1 << 12,
    
    [Description("OnlineOrdersRc")]
    [ColorHexString("#DAEBFF", "#5D77C0")]
    Rc = 1 << 13,

    [Description("OnlineOrdersOnline")]
    [ColorHexString("#DAEBFF", "#5D77C0")]
    Online = 1 << 14,

    [ColorHexString("#FDE1DF", "#F44336")]
    Outstanded = 1 << 15, // запоздалый

    /// <summary>
    /// The last four members carry no description or colour attributes.
    /// </summary>
    WeChatPayment = 1 << 16,

    CashPayment = 1 << 17,

    AliPayment = 1 << 18,

    WxaAttached = 1 << 19,
}
