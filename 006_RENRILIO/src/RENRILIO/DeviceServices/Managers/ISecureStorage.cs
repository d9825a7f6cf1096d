/*
 * A contract for async string get and set by key, and for synchronous removal that returns a bool.
 */
namespace RENRILIO.DeviceServices.Managers;

public interface ISecureStorage
{
    Task<string> GetAsync(string key);

    Task SetAsync(string key, string value);

    bool Remove(string key);
}
