/*
 * Contract for tracking app sessions by process id and popping the ids of crashed sessions.
 */
using System.Threading.Tasks;

namespace RENRILIO.Application;

public interface ISessionManager
{
    Task FinishWithLastSessionAsync();
    void StartNewSession();
    int PopCrashedSessionId();
}
