namespace Eldeza.EventBroker.Strategies.Implementation;

/// <summary>
/// Measures the quiet time since the last reset.
/// </summary>
internal interface ISilentTimer
{
    /// <summary>
    /// Milliseconds left until the pause is over; zero or less once it is.
    /// </summary>
    double RemainingTime { get; }

    void Reset();
}
