namespace Eldeza.EventBroker.Strategies.Implementation;

/// <summary>
/// A publisher that delivers its messages from a loop of its own.
/// </summary>
internal interface IConcurrentLoopInternalPublisher : IConcurrentInternalPublisher
{
}
