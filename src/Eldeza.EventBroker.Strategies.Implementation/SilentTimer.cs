/*
 * Keeps the time of the last reset as a Stopwatch timestamp and reports how much of a fixed pause
 * is left.
 */
namespace Eldeza.EventBroker.Strategies.Implementation;

/// <summary>
/// A pause of fixed length that starts again on every reset.
/// </summary>
internal sealed class SilentTimer : ISilentTimer
{
    private readonly TimeSpan _pauseDuration;
    private long _lastResetTimestamp;

    public SilentTimer(TimeSpan pauseDuration)
    {
        _pauseDuration = pauseDuration;
        _lastResetTimestamp = System.Diagnostics.Stopwatch.GetTimestamp();
    }

    public double RemainingTime
    {
        get
        {
            // For a 200 ms pause reset 50 ms ago this gives 150; 250 ms after the reset it gives
            // -50.
            var elapsed = System.Diagnostics.Stopwatch.GetElapsedTime(Interlocked.Read(ref _lastResetTimestamp));
            return (_pauseDuration - elapsed).TotalMilliseconds;
        }
    }

    public void Reset() => Interlocked.Exchange(ref _lastResetTimestamp, System.Diagnostics.Stopwatch.GetTimestamp());
}
