// Stand-in for the maker's copy of the AsyncEx library (Eldeza.AsyncEx): the synchronous waits on
// tasks, handed on to Nito.AsyncEx's.
using System.Threading;
using System.Threading.Tasks;

namespace Eldeza.AsyncEx
{
    /// <summary>
    /// Waits on tasks synchronously, throwing a failed task's own exception (not an aggregate).
    /// </summary>
    public static class TaskExtensions
    {
        /// <summary>
        /// Waits for <paramref name="task"/>.
        /// </summary>
        public static void WaitAndUnwrapException(this Task task) =>
            Nito.AsyncEx.Synchronous.TaskExtensions.WaitAndUnwrapException(task);

        /// <summary>
        /// Waits for <paramref name="task"/> and returns its result.
        /// </summary>
        public static T WaitAndUnwrapException<T>(this Task<T> task) =>
            Nito.AsyncEx.Synchronous.TaskExtensions.WaitAndUnwrapException(task);

        /// <summary>
        /// Waits for <paramref name="task"/> and returns its result; the wait ends on <paramref name="cancellationToken"/>.
        /// </summary>
        public static T WaitAndUnwrapException<T>(this Task<T> task, CancellationToken cancellationToken) =>
            Nito.AsyncEx.Synchronous.TaskExtensions.WaitAndUnwrapException(task, cancellationToken);
    }
}
