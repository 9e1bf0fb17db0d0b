/*
 * Logging proxy for a text style converter. Convert logs its arguments at debug level, times the
 * wrapped converter's Convert with a Stopwatch, and logs the returned id with the elapsed
 * milliseconds.
 */
using Eldeza.Interceptors;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Text;
using Eldeza.CadPlatform.CadObjectInheritors;

namespace Eldeza.CadPlatform.Drawing;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentTextStyleToObjectIdConverter : IConcurrentTextStyleToObjectIdConverter
{
    private readonly IConcurrentTextStyleToObjectIdConverter __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentTextStyleToObjectIdConverter(IConcurrentTextStyleToObjectIdConverter __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        this._logger = logger;
        this.__item0 = __value;
    }

    public ObjectId Convert(IEntityDatabaseProvider databaseProvider, TextStyle textStyle)
    {
        // Log entries carry this fixed name, which names the
        // ConcurrentTextStyleToObjectIdConverter method, not this proxy.
        const String methodName = "Eldeza.CadPlatform.Drawing.ConcurrentTextStyleToObjectIdConverter.Convert";

        StringBuilder arguments = new StringBuilder();
        arguments.Append($"Eldeza.CadPlatform.CadObjectInheritors.IEntityDatabaseProvider databaseProvider = {databaseProvider} ");
        arguments.Append($"Eldeza.CadPlatform.Drawing.TextStyle textStyle = {textStyle} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            // The stopwatch covers only the wrapped call, not the argument formatting above it.
            ObjectId result = __item0.Convert(databaseProvider, textStyle);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            // A failure is logged as a warning without elapsed time. throw; then rethrows the same
            // exception with its original stack trace.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}
