/*
 * Lists the delivery channels: SMS, Viber or save. None is the default.
 */
namespace Assistant.Data.Enums;

public enum DeliveryChannel
{
    None,
    Sms,
    Viber,
    Save
}
