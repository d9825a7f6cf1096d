using System.ComponentModel;
using Assistant.Attributes;

namespace Assistant.Data.Enums.Catalog;

/// <summary>
/// Values are fixed codes, not positions. Members can be reordered, but renumbering one changes
/// what each code maps to.
/// </summary>
public enum DocumentCompositeState
{
    /// <summary>
    /// In each pair, the first hex matches the Background colors in ColorConstants and the second
    /// is black text. Both are literals, so edits in ColorConstants do not reach them.
    /// </summary>
    [Description("DocumentStateNone")]
    [ColorHexString("#E8EBEE", "#000000")]
    None = 0,

    [Description("DocumentStateCreatedText")]
    [ColorHexString("#E8EBEE", "#000000")]
    Created = 10000, // -- Создан

    [Description("DocumentStateDeletedText")]
    [ColorHexString("#FDE1DF", "#000000")]
    Deleted = 10001, // -- Удален

    [Description("DocumentStateRolledText")]
    [ColorHexString("#E4E5F8", "#000000")]
    Rolled = 11000, // -- Проведен

    [Description("DocumentStateRolledWithShippedFullText")]
    [ColorHexString("#FFF7DE", "#000000")]
    RolledWithShippedFull = 11020, // -- Проведен с отгрузкой (полностью) Кредиторская задолженность

    [Description("DocumentStatePaidWithShippedNoneText")]
    [ColorHexString("#FFF7DE", "#000000")]
    PaidWithShippedNone = 11200, // -- Проведен с оплатой (в рамках счета) с отгрузкой (отсутствует)

    [Description("DocumentStatePaidWithShippedPartText")]
    [ColorHexString("#FFF7DE", "#000000")]
    PaidWithShippedPart = 11210, // -- Проведен с оплатой (в рамках счета) с отгрузкой (частичная)

    [Description("DocumentStatePaidWithShippedFullText")]
    [ColorHexString("#E3F9E7", "#000000")]
    PaidWithShippedFull = 11220, // -- Проведен с оплатой с отгрузкой (полностью) нет задолженности

    /// <summary>
    /// Declared between 11220 and 11221 but valued 11010. Lookups go by value, not by declaration
    /// order.
    /// </summary>
    [Description("DocumentStateRolledWithShippedPart")]
    [ColorHexString("#FFF7DE", "#000000")]
    NotPaidWithShippedPart = 11010, // -- Проведен с отгрузкой (частичная) Дебиторская задолженность

    [Description("DocumentStateRefundedPartText")]
    [ColorHexString("#FFF7DE", "#000000")]
    RefundedPart = 11221, // -- Проведен с возвратом (частичным) - Возврат

    [Description("DocumentStateRefundedFullText")]
    [ColorHexString("#FFF7DE", "#000000")]
    RefundedFull = 11222, // -- Проведен с возвратом (полным) - Возврат

    [Description("DocumentStateRolledWithShippedNoneText")]
    [ColorHexString("#DAEBFF", "#000000")]
    RolledWithShippedNone = 31001, // -- Проведен с отгрузкой (не отгружен) Забронировано

    [Description("DocumentStatePaidPartToOrderText")]
    [ColorHexString("#FFF7DE", "#000000")]
    PaidPartToOrder = 41101, // -- Оплачен частично на заказ

    [Description("DocumentStatePaidFullToOrderText")]
    [ColorHexString("#FFF7DE", "#000000")]
    PaidFullToOrder = 41201, // -- Оплачен полностью на заказ

    [Description("DocumentStatePaidPartToDeliverydText")]
    [ColorHexString("#FFF7DE", "#000000")]
    PaidPartToDelivery = 41102, // -- Оплачен частично на доставку

    [Description("DocumentStatePaidFullToDelivery")]
    [ColorHexString("#FFF7DE", "#000000")]
    PaidFullToDelivery = 41202, // -- Оплачен полностью на доставку

    [Description("DocumentStatePrintedText")]
    [ColorHexString("#E3F9E7", "#000000")]
    Printed = 51001, // -- Напечатан
};
