namespace Eldeza.Infrastructure.Model.Notification;

/// <summary>
/// Lets the user interface observe the notifications; disposing the subscription ends it.
/// </summary>
public interface IConcurrentSubscriptionService
{
    IDisposable Subscribe(IObserver<NotifyData> observer);
}
