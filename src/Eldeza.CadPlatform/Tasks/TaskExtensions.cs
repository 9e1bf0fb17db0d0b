/*
 * Extensions that let an await on a Task, Task<T>, ValueTask or ValueTask<T> resume on the CAD
 * thread. Each takes the awaiter of the task configured with ConfigureAwait(false), so the
 * caller's synchronization context is not captured. It hands that awaiter, with the optional token
 * source, to CadTaskAwaitableFactory, whose awaitable determines where the continuation runs.
 */
using System.Threading;
using System.Threading.Tasks;
using Eldeza.CadPlatform.Annotations.CodeConventions;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.CadPlatform.Tasks
{
	public static class TaskExtensions
	{
		/// <summary>
		/// The token source is optional and is passed to the factory as is, null included.
		/// </summary>
		[DocumentMethod(DocumentationProviderType.StateContent, "Метод позволяет продолжить выполнение в CAD-потоке.")]
		public static CadTaskAwaitable ContinueOnCadThread(this Task task,
			CancellationTokenSource? tokenSource = null)
		{
			Guard.ThrowIf.Argument.IsNull(task, nameof(task));
#pragma warning disable CA2012
			return CadTaskAwaitableFactory.Create(task.ConfigureAwait(false).GetAwaiter(), tokenSource);
#pragma warning restore CA2012
		}

		[DocumentMethod(DocumentationProviderType.StateContent, "Метод позволяет продолжить выполнение в CAD-потоке.")]
		public static CadTaskAwaitable<T> ContinueOnCadThread<T>(this Task<T> task,
			CancellationTokenSource? tokenSource = null)
		{
			Guard.ThrowIf.Argument.IsNull(task, nameof(task));
#pragma warning disable CA2012
			return CadTaskAwaitableFactory.Create(task.ConfigureAwait(false).GetAwaiter(), tokenSource);
#pragma warning restore CA2012
		}

		/// <summary>
		/// No null check here: a ValueTask is a struct and can't be null.
		/// </summary>
		[DocumentMethod(DocumentationProviderType.StateContent, "Метод позволяет продолжить выполнение в CAD-потоке.")]
		public static CadTaskAwaitable ContinueOnCadThread(this ValueTask task,
			CancellationTokenSource? tokenSource = null)
		{
#pragma warning disable CA2012
			// Taking the awaiter consumes the ValueTask, so the caller must not await it again
			// afterwards. CA2012, the ValueTask usage rule, is silenced around this call.
			return CadTaskAwaitableFactory.Create(task.ConfigureAwait(false).GetAwaiter(), tokenSource);
#pragma warning restore CA2012
		}

		[DocumentMethod(DocumentationProviderType.StateContent, "Метод позволяет продолжить выполнение в CAD-потоке.")]
		public static CadTaskAwaitable<T> ContinueOnCadThread<T>(this ValueTask<T> task,
			CancellationTokenSource? tokenSource = null)
		{
#pragma warning disable CA2012
			return CadTaskAwaitableFactory.Create(task.ConfigureAwait(false).GetAwaiter(), tokenSource);
#pragma warning restore CA2012
		}
	}
}
