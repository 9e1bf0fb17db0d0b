/*
 * Hands out merge conflict ids from a counter that is shared by everyone in one merge session
 * lifetime scope and is safe to call from several threads. A logging proxy wraps the generator: it
 * logs each call, then the returned id and the elapsed time, or it logs the exception and rethrows
 * it.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Threading;
using Eldeza.Collaboration.Merge.Data;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Merge.Detectors;


[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentMergeConflictIdGenerator : IConcurrentMergeConflictIdGenerator
{
    /// <summary>
    /// Starts at -1 so the first increment yields 0, then 1, 2 and so on.
    /// </summary>
    private int _id = -1;

    public MergeConflictId Generate()
    {
        // The atomic increment gives concurrent callers distinct values; past int.MaxValue it
        // wraps to int.MinValue.
        return new MergeConflictId(Interlocked.Increment(ref _id));
    }
}


/// <summary>
/// Interceptor proxy for <see cref="ConcurrentMergeConflictIdGenerator"/>.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentMergeConflictIdGenerator : IConcurrentMergeConflictIdGenerator
{
    private readonly IConcurrentMergeConflictIdGenerator _target;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentMergeConflictIdGenerator(IConcurrentMergeConflictIdGenerator target, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(target);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        _target = target;
    }

    public MergeConflictId Generate()
    {
        var methodName = "Eldeza.Collaboration.Merge.Detectors.ConcurrentMergeConflictIdGenerator.Generate";
        var arguments = new StringBuilder();
        // The argument text stays empty because Generate takes no parameters.
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();

        try
        {
            var result = _target.Generate();
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // A bare throw rethrows the same exception and keeps its original stack trace.
            throw;
        }
    }
}
