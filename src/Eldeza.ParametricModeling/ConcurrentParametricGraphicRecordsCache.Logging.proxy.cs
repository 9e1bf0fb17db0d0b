/*
 * Logs every call made to a wrapped parametric graphic records cache and then forwards the call.
 * Each method logs its fully qualified name and formatted arguments at Debug on entry. On success
 * it logs the elapsed milliseconds, and TryGetValue also logs its boolean result. An exception is
 * logged at Warning with the exception object and then rethrown unchanged. The constructor casts
 * one object to both interfaces, so that object must implement both.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.ParametricModeling;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentParametricGraphicRecordsCache
    : IAsyncDisposable, IConcurrentParametricGraphicRecordsCache
{
    private readonly IAsyncDisposable _disposable;
    private readonly IConcurrentParametricGraphicRecordsCache _decorated;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentParametricGraphicRecordsCache(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        _disposable = (IAsyncDisposable)__value;
        _decorated = (IConcurrentParametricGraphicRecordsCache)__value;
    }

    public async ValueTask DisposeAsync()
    {
        var methodName = "Eldeza.ParametricModeling.ConcurrentParametricGraphicRecordsCache.DisposeAsync";
        // DisposeAsync takes no arguments, so the Arguments placeholder is logged as an empty
        // string.
        var arguments = new StringBuilder();

        _logger.Debug(
            "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        // The stopwatch starts after the entry log, so logging time is not counted, and it is
        // stopped before the return log is written.
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            await _disposable.DisposeAsync().ConfigureAwait(false);
            stopwatch.Stop();
            _logger.Debug(
                "{MethodName} returns for {ElapsedTime} ms", methodName,
                stopwatch.ElapsedMilliseconds);
        } catch (Exception ex)
        {
            // The failure path logs no elapsed time, and throw; keeps the original stack trace.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    public bool TryGetValue(
        ParametricGraphicKey key, [MaybeNullWhen(false)] out ParametricGraphicValue value)
    {
        var methodName = "Eldeza.ParametricModeling.ConcurrentParametricGraphicRecordsCache.TryGetValue";
        var arguments = new StringBuilder();
        // The key is written through its ToString. The out value is never logged, only the boolean
        // result.
        arguments.Append($"Eldeza.ParametricModeling.ParametricGraphicKey key = {key} ");

        _logger.Debug(
            "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var result = _decorated.TryGetValue(key, out value);
            stopwatch.Stop();
            _logger.Debug(
                "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result,
                stopwatch.ElapsedMilliseconds);
            return result;
        } catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    public void Add(ParametricGraphicKey key, ParametricGraphicValue value)
    {
        var methodName = "Eldeza.ParametricModeling.ConcurrentParametricGraphicRecordsCache.Add";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ParametricModeling.ParametricGraphicKey key = {key} ");
        // Every argument segment ends with a space, so several arguments appear as "key = … value
        // = … " in one string.
        arguments.Append($"Eldeza.ParametricModeling.ParametricGraphicValue value = {value} ");

        _logger.Debug(
            "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            _decorated.Add(key, value);
            stopwatch.Stop();
            _logger.Debug(
                "{MethodName} returns for {ElapsedTime} ms", methodName,
                stopwatch.ElapsedMilliseconds);
        } catch (Exception ex)
        {
            // Add's failures are logged and rethrown the same way as those of the other methods,
            // so the caller still sees the exception.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }
}
