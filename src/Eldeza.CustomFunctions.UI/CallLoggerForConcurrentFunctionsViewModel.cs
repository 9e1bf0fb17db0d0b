/*
 * Wraps another IConcurrentFunctionsViewModel and forwards reads of Functions to it. Each read is
 * logged at debug level before the call, and again afterwards with the returned list and the
 * elapsed milliseconds. If the read throws, the exception is logged as a warning and rethrown.
 * Both the wrapped instance and the logger are required at construction.
 */
using System;
using System.Diagnostics;
using System.Text;

using Eldeza.Interceptors;

using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.CustomFunctions.UI;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentFunctionsViewModel : IConcurrentFunctionsViewModel
{
    private readonly IConcurrentFunctionsViewModel __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentFunctionsViewModel(IConcurrentFunctionsViewModel __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        this._logger = logger;

        this.__item0 = __value;
    }

    public IReadOnlyList<FunctionInfo> Functions
    {
        get
        {
            var methodName = @"Eldeza.CustomFunctions.UI.ConcurrentFunctionsViewModel.get_Functions";
            // The getter takes no arguments, so this builder stays empty and the Arguments
            // placeholder logs an empty string.
            var args_0 = new StringBuilder();
    
            this._logger.Debug("{MethodName} is called {Arguments}", methodName, args_0.ToString());
            var stopWatch = Stopwatch.StartNew();
    
            try
            {
                var result_0 = this.__item0.Functions;
                stopWatch.Stop();
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result_0, stopWatch.ElapsedMilliseconds);
    
                return result_0;
            }
            catch (Exception exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
    
                // A bare throw rethrows the same exception with its original stack trace.
                throw;
            }
        }
    }
}
