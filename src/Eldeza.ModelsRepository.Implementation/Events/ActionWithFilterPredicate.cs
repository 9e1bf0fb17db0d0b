/*
 * Wraps a subscriber's callback with a message filter. Invoke keeps only the messages of a pack
 * that pass the predicate and calls the callback with a new pack of them, or does not call it at
 * all when none pass.
 */
using Eldeza.EventBroker;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Extensions;

namespace Eldeza.ModelsRepository.Implementation.Events;

[NeedDiagnosticLogging(DeepParameterInspection = true)]
internal sealed class ActionWithFilterPredicate<TEventArgs>
    where TEventArgs : EventArgs
{
    private readonly Predicate<EventMessage<TEventArgs>> _filterPredicate;
    private readonly Action<EventPack<TEventArgs>> _action;

    public ActionWithFilterPredicate(Predicate<EventMessage<TEventArgs>> filterPredicate,
        Action<EventPack<TEventArgs>> action)
    {
        _filterPredicate = filterPredicate;
        _action = action;
    }

    public void Invoke(EventPack<TEventArgs> pack)
    {
        var messages=pack.Where(message => _filterPredicate(message)).ToList();
        // Example: for a pack of 3 messages where the predicate is true for 1, the callback
        // receives a pack holding just that one; if it is true for none, the callback is not
        // called.
        if (messages.IsEmpty())
        {
            return;
        }

        _action(EventPack.Create(messages));
    }
}
