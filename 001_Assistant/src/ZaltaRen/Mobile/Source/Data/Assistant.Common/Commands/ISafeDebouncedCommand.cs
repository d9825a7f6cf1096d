/*
 * Contravariant safe command that adds cancellation and a running-state flag.
 */
using RENRILIO.Commands;

namespace Assistant.Common.Commands;

public interface ISafeDebouncedCommand<in T> : ISafeCommand<T>
{
    void Cancel();

    bool IsExecuting { get; }
}
