/*
 * Adapts the four configured awaiter kinds, for Task and ValueTask with and without a result, into
 * CadTaskAwaitable values by passing the awaiter's own methods as delegates. The optional token
 * source is passed along unchanged, so the builder can hand it to its thread blocker during that
 * await.
 */
using JetBrains.Annotations;
using System.Runtime.CompilerServices;

namespace Eldeza.CadPlatform.Tasks;

internal static class CadTaskAwaitableFactory
{
    public static CadTaskAwaitable Create(ConfiguredTaskAwaitable.ConfiguredTaskAwaiter awaiter, [CanBeNull] CancellationTokenSource? tokenSource = null)
    {
        // The lambda reads IsCompleted from the captured awaiter on each call, so it tracks the
        // same underlying task every time it is asked.
        return new CadTaskAwaitable(awaiter.OnCompleted, awaiter.UnsafeOnCompleted, () => awaiter.IsCompleted, awaiter.GetResult, tokenSource);
    }

    public static CadTaskAwaitable<T> Create<T>(ConfiguredTaskAwaitable<T>.ConfiguredTaskAwaiter awaiter, [CanBeNull] CancellationTokenSource? tokenSource = null)
    {
        return new CadTaskAwaitable<T>(awaiter.OnCompleted, awaiter.UnsafeOnCompleted, () => awaiter.IsCompleted, awaiter.GetResult, tokenSource);
    }

    public static CadTaskAwaitable Create(ConfiguredValueTaskAwaitable.ConfiguredValueTaskAwaiter awaiter, [CanBeNull] CancellationTokenSource? tokenSource = null)
    {
        return new CadTaskAwaitable(awaiter.OnCompleted, awaiter.UnsafeOnCompleted, () => awaiter.IsCompleted, awaiter.GetResult, tokenSource);
    }

    public static CadTaskAwaitable<T> Create<T>(ConfiguredValueTaskAwaitable<T>.ConfiguredValueTaskAwaiter awaiter, [CanBeNull] CancellationTokenSource? tokenSource = null)
    {
        return new CadTaskAwaitable<T>(awaiter.OnCompleted, awaiter.UnsafeOnCompleted, () => awaiter.IsCompleted, awaiter.GetResult, tokenSource);
    }
}
