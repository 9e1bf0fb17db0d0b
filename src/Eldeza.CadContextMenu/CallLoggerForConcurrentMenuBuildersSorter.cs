/*
 * Wraps an IConcurrentMenuBuildersSorter and forwards Sort to it unchanged. Before the call, a
 * Debug entry records the method name and an argument text. After it, the sorted list is logged
 * with the elapsed milliseconds and then returned as received. A thrown exception is logged at
 * Warning and rethrown.
 */
namespace Eldeza.CadContextMenu;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Interceptors;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Common.Logging;

/// <inheritdoc />
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentMenuBuildersSorter : IConcurrentMenuBuildersSorter
{
    private readonly IConcurrentMenuBuildersSorter __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentMenuBuildersSorter(IConcurrentMenuBuildersSorter __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;

        __item0 = __value;
    }

    /// <inheritdoc cref="IConcurrentMenuBuildersSorter.Sort" />
    public IReadOnlyList<GroupedCommandBuilder> Sort(ReadOnlyDictionary<string, ICommandBuilder> items)
    {
        const string __methodName = "Eldeza.CadContextMenu.ConcurrentMenuBuildersSorter.Sort";

        var                __builder          = new StringBuilder();
        // The items dictionary is not formatted; a fixed text is logged in its place, so the
        // dictionary is not read by the logging.
        __builder.Append("Prisarix.Collections.WriteProtected.ReadOnly.Dictionary.ReadOnlyDictionary<string, Eldeza.CadContextMenu.ICommandBuilder> items = RefLike type without ToString() method ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __builder.ToString());
        var                __stopwatch        = Stopwatch.StartNew();
        try
        {
            // The result is passed both to the logger and back to the caller as the same instance.
            var ____result = __item0.Sort(items);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, ____result, __stopwatch.ElapsedMilliseconds);
            return ____result;
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            // A bare throw keeps the exception and stack trace from the wrapped Sort.
            throw;
        }
    }
}
