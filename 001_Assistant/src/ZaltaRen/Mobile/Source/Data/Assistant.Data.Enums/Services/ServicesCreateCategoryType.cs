/*
 * Sections of the service creation form.
 */
namespace Assistant.Data.Enums.Services;

public enum ServicesCreateCategoryType
{
    ClientInfo,
    Document,
    DeliveryDetails,
    PaymentDetails
}
