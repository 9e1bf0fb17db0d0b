namespace Eldeza.EventBroker.Diagnostics;

/// <summary>
/// The listener the broker reports to; none by default, so nothing is measured.
/// </summary>
public static class EventBrokerDiagnostics
{
    private static IEventBrokerDiagnosticsListener? _listener;

    public static IEventBrokerDiagnosticsListener? Listener
    {
        get => Volatile.Read(ref _listener);
        set => Volatile.Write(ref _listener, value);
    }
}
