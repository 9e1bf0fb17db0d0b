/*
 * Collects messages for a set of deferred publishers and hands them out on Raise. One lock guards
 * the publishers, the message list and the disposed flag. A message is stored only while some
 * registered publisher's definition accepts both its topic and its args type. Raise swaps the
 * stored list for a new one under the lock and delivers outside it. Whatever no raisable publisher
 * took goes back in front. After Dispose, no message is accepted and Raise does nothing.
 */
namespace Eldeza.EventBroker.Strategies.Implementation;

/// <summary>
/// Messages kept aside for the deferred publishers of one strategy until the strategy raises them.
/// A message is kept only if some registered publisher takes its topic and type; on raise each
/// publisher that can raise gets, in order, the kept messages it takes.
/// </summary>
internal sealed class SharedDeferredMessages : IDisposable
{
    /// <summary>
    /// Guards _publishers, _messages and _disposed; the publisher calls in Raise are made outside
    /// it.
    /// </summary>
    private readonly object _syncRoot = new();
    private readonly List<IConcurrentDeferredOverlappedInternalPublisher> _publishers = new();
    /// <summary>
    /// Not readonly because Raise replaces the whole list rather than clearing it, so delivery
    /// reads the old list while new messages go into the new one.
    /// </summary>
    private List<(Type TargetType, EventArgs Args)> _messages = new();
    private bool _disposed;

    public void AddPublisher(IConcurrentDeferredOverlappedInternalPublisher publisher)
    {
        Guard.ThrowIf.Argument.IsNull(publisher);

        lock (_syncRoot)
        {
            _publishers.Add(publisher);
        }
    }

    public bool RemovePublisher(IConcurrentDeferredOverlappedInternalPublisher publisher)
    {
        Guard.ThrowIf.Argument.IsNull(publisher);

        lock (_syncRoot)
        {
            return _publishers.Remove(publisher);
        }
    }

    public bool TryAddMessage(Type targetType, EventArgs args)
    {
        Guard.ThrowIf.Argument.IsNull(targetType);
        Guard.ThrowIf.Argument.IsNull(args);

        lock (_syncRoot)
        {
            // IsWanted reads _publishers, so it has to run under the same lock that AddPublisher
            // and RemovePublisher take.
            if (_disposed || !IsWanted(targetType, args.GetType()))
            {
                return false;
            }

            _messages.Add((targetType, args));
            return true;
        }
    }

    public bool TryAddMessages(Type targetType, IReadOnlyList<EventArgs> argsList)
    {
        Guard.ThrowIf.Argument.IsNull(targetType);
        Guard.ThrowIf.Argument.IsNull(argsList);

        var added = false;
        lock (_syncRoot)
        {
            if (_disposed)
            {
                return false;
            }

            foreach (var args in argsList)
            {
                // Each args is checked on its own, and true means at least one was stored; three
                // args of which only one matches a publisher give true with one message stored.
                if (IsWanted(targetType, args.GetType()))
                {
                    _messages.Add((targetType, args));
                    added = true;
                }
            }
        }

        return added;
    }

    /// <summary>
    /// Hands the kept messages over and starts a new collection; messages for publishers that cannot
    /// raise yet are kept for the next time.
    /// </summary>
    public void Raise()
    {
        List<(Type TargetType, EventArgs Args)> messages;
        IConcurrentDeferredOverlappedInternalPublisher[] publishers;
        lock (_syncRoot)
        {
            if (_disposed || _messages.Count == 0)
            {
                return;
            }

            messages = _messages;
            _messages = new List<(Type TargetType, EventArgs Args)>();
            // Copied so that publishers added or removed during delivery don't change this loop.
            publishers = _publishers.ToArray();
        }

        var kept = new List<(Type TargetType, EventArgs Args)>();
        var taken = new bool[messages.Count];
        foreach (var publisher in publishers)
        {
            var definition = publisher.Definition;
            var matching = new List<EventArgs>();
            for (var index = 0; index < messages.Count; index++)
            {
                var (targetType, args) = messages[index];
                // A message that matches several raisable publishers goes to each of them; taken
                // only records that at least one got it.
                if (definition.TargetType.IsAssignableFrom(targetType) && definition.EventArgsType.IsAssignableFrom(args.GetType()))
                {
                    if (publisher.CanRaise)
                    {
                        matching.Add(args);
                        taken[index] = true;
                    }
                }
            }

            if (matching.Count > 0)
            {
                // Each publisher gets one array, in the order the messages were stored.
                publisher.Raise(matching.ToArray());
            }
        }

        // Suppose the stored list is [A, B, C] and only a publisher that cannot raise wants B. A
        // and C go out and kept is [B]. If D was published during delivery, the list becomes [B,
        // D].
        for (var index = 0; index < messages.Count; index++)
        {
            if (!taken[index])
            {
                kept.Add(messages[index]);
            }
        }

        if (kept.Count == 0)
        {
            return;
        }

        lock (_syncRoot)
        {
            // Messages nobody could take yet go back in front of the ones published meanwhile.
            kept.AddRange(_messages);
            _messages = kept;
        }
    }

    public void Dispose()
    {
        lock (_syncRoot)
        {
            _disposed = true;
            _messages.Clear();
            _publishers.Clear();
        }
    }

    private bool IsWanted(Type targetType, Type argsType)
    {
        foreach (var publisher in _publishers)
        {
            var definition = publisher.Definition;
            if (definition.TargetType.IsAssignableFrom(targetType) && definition.EventArgsType.IsAssignableFrom(argsType))
            {
                return true;
            }
        }

        return false;
    }
}
