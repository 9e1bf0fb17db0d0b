/*
 * Wraps an IConcurrentFileWatcherFactory and logs each Create call. It writes the arguments at
 * debug level before delegating, then the returned watcher and the elapsed milliseconds after the
 * call. If the inner call throws, it logs a warning with the exception and rethrows it unchanged.
 */
using System;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Text;
using Prisarix.Common.Guard;

namespace Eldeza.CadProjectDemo.Commands.Ifc;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentFileWatcherFactory : IConcurrentFileWatcherFactory
{
    private readonly IConcurrentFileWatcherFactory _item;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentFileWatcherFactory(IConcurrentFileWatcherFactory item, ILogger logger)
    {
        ThrowIf.Argument.IsNull(item);
        ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        _item = item;
    }

    public IFileWatcher Create(string fullPath, FileWatcherCallbacks callbacks)
    {
        // The logged name is ConcurrentFileWatcherFactory.Create rather than this proxy's own
        // type, so entries read as calls on the wrapped factory.
        const string MethodName = "Eldeza.CadProjectDemo.Commands.Ifc.ConcurrentFileWatcherFactory.Create";
        var arguments = new StringBuilder();
        arguments.Append($"string fullPath = {fullPath} ");
        // String interpolation formats callbacks through its ToString, so the log shows whatever
        // that type's ToString returns.
        arguments.Append($"Eldeza.CadProjectDemo.Commands.Ifc.FileWatcherCallbacks callbacks = {callbacks} ");
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var returnValue = _item.Create(fullPath, callbacks);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
            // A bare throw keeps the original stack trace. The stopwatch is not stopped on this
            // path, and no elapsed time is logged for failures.
            throw;
        }
    }
}
