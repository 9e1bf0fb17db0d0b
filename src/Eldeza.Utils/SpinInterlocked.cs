/*
 * Updates a shared reference field without locks. It reads the current value, lets the updater
 * compute a replacement, and publishes it with Interlocked.CompareExchange only if the field still
 * holds the value read; otherwise it retries. The two shorter overloads funnel into the
 * three-argument one, packing their delegate and context into its context parameter so the static
 * lambdas need no closure.
 */
using System;
using System.Threading;

namespace Eldeza.Utils
{
    public static class SpinInterlocked
    {
        public static void CompareExchange<T, TContext>(
            ref T value,
            Func<T, TContext, T> updater,
            TContext context)
            where T : class
        {
            Guard.ThrowIf.Argument.IsNull(updater, nameof(updater));

            CompareExchange(ref value, static (val, ctx) => (ctx.updater(val, ctx.context), (object?)null), (updater, context));
        }

        public static TResult CompareExchange<TResult, T>(
            ref T value,
            Func<T, (T, TResult)> updater)
            where T : class
        {
            Guard.ThrowIf.Argument.IsNull(updater, nameof(updater));

            return CompareExchange(ref value, static (val, ctx) => ctx(val), updater);
        }

        public static TResult CompareExchange<TResult, T, TContext>(
            ref T value,
            Func<T, TContext, (T, TResult)> updater,
            TContext context)
            where T : class
        {
            Guard.ThrowIf.Argument.IsNull(updater, nameof(updater));

            T initialValue;
            T newValue;
            TResult result;
            // Success is judged by reference identity, so the updater can run several times, and
            // the result from the last, successful run is the one returned.
            do
            {
                initialValue = value;
                (newValue, result) = updater(initialValue, context);
            }
            while (!ReferenceEquals(Interlocked.CompareExchange(ref value, newValue, initialValue), initialValue));

            return result;
        }
    }
}
