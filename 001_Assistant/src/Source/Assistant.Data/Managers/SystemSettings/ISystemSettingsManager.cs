/*
 * Declares a single parameterless, synchronous Launch action with no result.
 */
namespace Assistant.Managers;

public interface ISystemSettingsManager
{
    void Launch();
}
