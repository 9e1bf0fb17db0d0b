/*
 * Wraps an IDisposable and logs around its Dispose. A Debug entry is written before the call, and
 * another after it with the elapsed milliseconds. If the wrapped Dispose throws, a Warning with
 * the exception is logged and the exception is rethrown unchanged.
 */
namespace Eldeza.CadContextMenu;

using System;
using System.Diagnostics;
using System.Text;
using Interceptors;
using Prisarix.Common.Logging;
using Prisarix.Scaffolding;

/// <inheritdoc />
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentMenuBuilderSetter : IDisposable
{
    private readonly IDisposable __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentMenuBuilderSetter(IDisposable __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;

        __item0 = __value;
    }

    /// <inheritdoc cref="IDisposable.Dispose" />
    public void Dispose()
    {
        const string __methodName = "Eldeza.CadContextMenu.ConcurrentMenuBuilderSetter.Dispose";

        // Dispose takes no arguments, so the builder stays empty and the Arguments slot is logged
        // as an empty string.
        var                __builder          = new StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __builder.ToString());
        var                __stopwatch        = Stopwatch.StartNew();
        try
        {
            // The stopwatch covers only this call; repeated calls are all forwarded, because this
            // wrapper keeps no disposed flag of its own.
            __item0.Dispose();
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            // Rethrowing keeps the wrapped Dispose failure visible to the caller with its original
            // stack trace.
            throw;
        }
    }
}
