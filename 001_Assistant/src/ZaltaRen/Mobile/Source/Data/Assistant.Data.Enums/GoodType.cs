/*
 * Lists good types. Values run 0 to 8, skip 9, and continue from GiftCard = 10 to Certificate =
 * 13.
 */
namespace Assistant.Data.Enums;

public enum GoodType
{
    None = 0,
    Product,
    ProductSet,
    Service,
    ServiceTransport,
    ServiceFull,
    ProductOrder,
    ServiceCenter,
    ProductFinal,
    GiftCard = 10,
    Drugs = 11,
    Deposit,
    Certificate
}
