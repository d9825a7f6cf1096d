/*
 * Joins the two async connection interfaces into one type and adds no members of its own.
 */
namespace RENRILIO.Database;

public interface IRealmAsyncConnection : IAsyncConnection, ISafeAsyncConnection
{
}
