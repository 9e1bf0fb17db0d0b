/*
 * Chooses at most one diagnostics listener from the registered collection. An empty collection
 * yields null, so diagnostics are off. A single entry yields that listener. Two or more entries
 * are a configuration error.
 */
using System.ComponentModel;
using Prisarix.Common.Guard;

namespace Eldeza.Pipeline.Diagnostics;

[Localizable(false)]
public static class PipelineDiagnosticsListenerSelector
{
    public static IConcurrentPipelineDiagnosticsListener? SelectSingleOrNull(
        IReadOnlyCollection<IConcurrentPipelineDiagnosticsListener> listeners)
    {
        Guard.ThrowIf.Argument.IsNull(listeners);

        IConcurrentPipelineDiagnosticsListener? listener;
        switch (listeners.Count)
        {
            case 0:
                listener = null;
                break;
            case 1:
                listener = listeners.First();
                break;
            default:
                // The message reports the count and each listener's full type name. For example,
                // two listeners give "but 2 are registered: " followed by both names joined by
                // commas.
                throw new InvalidOperationException(
                    $"Only one {nameof(IConcurrentPipelineDiagnosticsListener)} can be registered, " +
                    $"but {listeners.Count} are registered: " +
                    string.Join(", ", listeners.Select(listener => listener.GetType().FullName)));
        }

        return listener;
    }
}
