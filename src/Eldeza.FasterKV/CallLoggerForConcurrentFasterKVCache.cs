/*
 * Wraps a cache with debug logging around each call. Before delegating, it logs the method name
 * and formatted arguments; after, it logs the return value and elapsed milliseconds. Any exception
 * is logged as a warning and rethrown unchanged. The decorated object arrives as a plain object
 * and is cast to both the cache interface and IAsyncDisposable, so it must implement both.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.FasterKV;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentFasterKVCache<TFasterKey, TFasterValue>
    : IAsyncDisposable, IConcurrentFasterKVCache<TFasterKey, TFasterValue>
    where TFasterKey : class, IFasterKey
    where TFasterValue : class, IFasterValue
{
    private readonly IAsyncDisposable _disposable;
    private readonly IConcurrentFasterKVCache<TFasterKey, TFasterValue> _inner;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentFasterKVCache(object decorated, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(decorated);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        // Both casts throw InvalidCastException if the decorated object lacks either interface, so
        // a wrong object fails here at construction rather than on first use.
        _disposable = (IAsyncDisposable)decorated;
        _inner = (IConcurrentFasterKVCache<TFasterKey, TFasterValue>)decorated;
    }

    public async ValueTask DisposeAsync()
    {
        var methodName = "Eldeza.FasterKV.ConcurrentFasterKVCache<TFasterKey, TFasterValue>.DisposeAsync";
        // DisposeAsync takes no arguments, so an empty string is logged in the arguments slot.
        var arguments = new StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            await _disposable.DisposeAsync().ConfigureAwait(false);
            // The stopwatch is stopped only on success; the failure path logs no elapsed time.
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // A bare throw keeps the original stack trace for callers.
            throw;
        }
    }

    public bool TryGetValue(TFasterKey key, [MaybeNullWhen(false)] out TFasterValue value)
    {
        var methodName = "Eldeza.FasterKV.ConcurrentFasterKVCache<TFasterKey, TFasterValue>.TryGetValue";
        var arguments = new StringBuilder();
        // Only the key is formatted here, as its type name followed by its ToString text; the
        // value read out is never written to the log.
        arguments.Append($"{typeof(TFasterKey)} key = {key} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            // If the inner call throws, the exception propagates, so the out value is never
            // observed by the caller.
            var result = _inner.TryGetValue(key, out value);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public void Set(TFasterKey key, TFasterValue value)
    {
        var methodName = "Eldeza.FasterKV.ConcurrentFasterKVCache<TFasterKey, TFasterValue>.Set";
        var arguments = new StringBuilder();
        arguments.Append($"{typeof(TFasterKey)} key = {key} ");
        // Unlike TryGetValue, Set also logs the value's ToString text, so stored contents appear
        // in debug output.
        arguments.Append($"{typeof(TFasterValue)} value = {value} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            _inner.Set(key, value);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}
