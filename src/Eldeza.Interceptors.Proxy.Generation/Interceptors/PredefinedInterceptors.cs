/*
 * Holds the fixed list of available interceptors, one shared instance of each of the two, built
 * when the class is first used.
 */
using System.Collections.Immutable;

namespace Eldeza.Interceptors.Proxy.Generation.Interceptors
{
    internal static class PredefinedInterceptors
    {
        public static readonly ImmutableArray<IInterceptor> Interceptors = ImmutableArray.Create<IInterceptor>
        (
            new CallLoggerInterceptor(),
            new GuardFromConcurrentDisposeInterceptor()
        );
    }
}
