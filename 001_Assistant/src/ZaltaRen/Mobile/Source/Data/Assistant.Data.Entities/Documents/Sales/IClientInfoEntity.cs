/*
 * Exposes the client's name and phone number.
 */
namespace Assistant.Data.Entities.Documents.Sales;

public interface IClientInfoEntity
{
    string ClientName { get; }

    string ClientPhone { get; }
}
