/*
 * Delivery service kinds, with or without lifting.
 */
namespace Assistant.Data.Enums.Services;

public enum DeliveryKind
{
    Delivery,
    DeliveryAndLifting
}
