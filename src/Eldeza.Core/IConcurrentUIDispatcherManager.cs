using System;
using System.Threading.Tasks;

namespace Eldeza.Core
{
    /// <summary>
    /// Runs work on the CAD main (UI) thread from any thread.
    /// </summary>
    public interface IConcurrentUIDispatcherManager
    {
        /// <summary>
        /// Runs the action on the UI thread and returns when it has run.
        /// </summary>
        void Invoke(Action action);

        /// <summary>
        /// Queues the action on the UI thread; the task ends when it has run.
        /// </summary>
        Task InvokeAsync(Action action);

        /// <summary>
        /// Queues the asynchronous work on the UI thread; the task ends when the work's own task ends.
        /// </summary>
        Task InvokeAsync(Func<Task> action);
    }
}
