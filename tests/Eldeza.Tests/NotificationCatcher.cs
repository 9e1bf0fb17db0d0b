using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Notification;

namespace Eldeza.Tests;

/// <summary>
/// A test's subscriber to the notifications the program publishes (as its notification window takes them), kept in the
/// order they come while the lifetime that holds it lives (<see cref="StartedApplication.ListenToNotifications"/>).
/// </summary>
internal sealed class NotificationCatcher : IConcurrentEventSubscriber<object, NotificationEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy>
{
    private readonly Channel<NotificationEventArgs> _received = Channel.CreateUnbounded<NotificationEventArgs>();

    /// <summary>
    /// The next notification that <paramref name="match"/> takes (the next of all without it), passing over the ones
    /// before it; fails after 30 s.
    /// </summary>
    public async Task<NotificationEventArgs> Next(Func<NotificationEventArgs, bool>? match = null)
    {
        using var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(30));
        while (true)
        {
            var notification = await _received.Reader.ReadAsync(timeout.Token);
            if (match is null || match(notification))
            {
                return notification;
            }
        }
    }

    /// <summary>
    /// The notifications received and not yet read.
    /// </summary>
    public List<NotificationEventArgs> Drain()
    {
        var notifications = new List<NotificationEventArgs>();
        while (_received.Reader.TryRead(out var notification))
        {
            notifications.Add(notification);
        }

        return notifications;
    }

    public Task OnRaise(EventPack<NotificationEventArgs> pack)
    {
        foreach (var message in pack)
        {
            _received.Writer.TryWrite(message.EventArgs);
        }

        return Task.CompletedTask;
    }
}
