// Stand-in for the maker's copy of the AsyncEx library (Eldeza.AsyncEx): an event whose handlers
// return tasks, each awaited in turn when the event is raised.
using System;
using System.Collections.Immutable;
using System.Threading.Tasks;

namespace Eldeza.AsyncEx
{
    /// <summary>
    /// Событие с асинхронными обработчиками; обработчики вызываются по очереди в порядке добавления.
    /// </summary>
    public sealed class AsyncEvent<TEventArgs>
    {
        private ImmutableList<Func<object, TEventArgs, Task>> _handlers = ImmutableList<Func<object, TEventArgs, Task>>.Empty;

        public void Add(Func<object, TEventArgs, Task> handler) =>
            ImmutableInterlocked.Update(ref _handlers, handlers => handlers.Add(handler));

        public void Remove(Func<object, TEventArgs, Task> handler) =>
            ImmutableInterlocked.Update(ref _handlers, handlers => handlers.Remove(handler));

        public async Task InvokeAsync(object sender, TEventArgs eventArgs)
        {
            foreach (var handler in _handlers)
            {
                await handler(sender, eventArgs).ConfigureAwait(false);
            }
        }
    }
}
