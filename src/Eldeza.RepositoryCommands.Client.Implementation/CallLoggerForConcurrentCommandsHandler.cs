/*
 * Wraps another IConcurrentCommandsHandler and logs each Handle call around it. Before the call it
 * logs the command text at Debug. After the call it logs the returned response and the elapsed
 * milliseconds at Debug. Any exception is logged at Warning and then rethrown. The wrapped handler
 * does the actual work, and the same response object it returns is passed back.
 */
namespace Eldeza.RepositoryCommands.Client.Implementation;

using Eldeza.RepositoryCommands.Base;
using Prisarix.Common.Logging;

[global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
[global::System.Diagnostics.DebuggerStepThroughAttribute()]
internal sealed class CallLoggerForConcurrentCommandsHandler : global::Eldeza.RepositoryCommands.Client.Implementation.IConcurrentCommandsHandler
{
    readonly global::Eldeza.RepositoryCommands.Client.Implementation.IConcurrentCommandsHandler __item0;
    readonly global::Prisarix.Common.Logging.ILogger _logger;
    
    internal CallLoggerForConcurrentCommandsHandler(global::Eldeza.RepositoryCommands.Client.Implementation.IConcurrentCommandsHandler __value, global::Prisarix.Common.Logging.ILogger logger)
    {
        global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, "__value");
        global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, "logger");
        _logger = logger;
        __item0 = __value;
    }
    
    public global::Eldeza.RepositoryCommands.Client.Implementation.ICommandResponse Handle(global::Eldeza.RepositoryCommands.Base.IRepositoryCommand command)
    {
        var __methodName__ = "Eldeza.RepositoryCommands.Client.Implementation.ConcurrentCommandsHandler.Handle";
        var __arguments__ = new global::System.Text.StringBuilder();
        // The interpolation calls the command's ToString, so the logged text is whatever that
        // override produces.
        __arguments__.Append($"Eldeza.RepositoryCommands.Base.IRepositoryCommand command = {command} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __arguments__.ToString());
        
        global::System.Diagnostics.Stopwatch stopwatch;
        // The stopwatch starts just before the inner call, so the logged time covers only the
        // wrapped Handle and not the entry logging.
        stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        
        try
        {
            var __result__ = __item0.Handle(command);
            
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __result__,stopwatch.ElapsedMilliseconds);
            return __result__;
        }
        catch (global::System.Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName__, exception);
            // A bare throw rethrows the same exception with its original stack trace, so callers
            // see the inner handler's failure unchanged.
            throw;
        }
    }
}
