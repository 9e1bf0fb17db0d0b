/*
 * Forwards pushing and popping of command parameter objects to a wrapped manager and logs around
 * each call. Each call is logged at Debug on entry and on return with the elapsed milliseconds;
 * TryPopParameters also logs its bool result. Any exception is logged at Warning and rethrown
 * unchanged. The logged names are fixed strings naming the wrapped class, so the entries never
 * mention this proxy.
 */
#region Auto-generated classes for interception

namespace Eldeza.CadContextMenu.MenuCommandParameters
{ 
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
    internal sealed class CallLoggerForConcurrentMenuCommandParametersManager : IConcurrentMenuCommandParametersManager
    {
        private readonly IConcurrentMenuCommandParametersManager __item0;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
        
        internal CallLoggerForConcurrentMenuCommandParametersManager(IConcurrentMenuCommandParametersManager __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            __item0 = __value;
        }

        public void PushParameters(global::Eldeza.CadContextMenu.MenuCommandParameters.IMenuCommandParameters parameters)
        {
            var methodName = "Eldeza.CadContextMenu.MenuCommandParameters.ConcurrentMenuCommandParametersManager.PushParameters";
            var arguments = new global::System.Text.StringBuilder();
            // The parameter object is interpolated, so the log shows its ToString result; a null
            // argument appears as empty text and is still forwarded.
            arguments.Append($"Eldeza.CadContextMenu.MenuCommandParameters.IMenuCommandParameters parameters = {parameters} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item0.PushParameters(parameters);
                
                stopwatch.Stop();
                // PushParameters is void, so only the elapsed time is logged.
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch(global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        public bool TryPopParameters<T>([global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out T parameters) where T : class, global::Eldeza.CadContextMenu.MenuCommandParameters.IMenuCommandParameters
        {
            var methodName = "Eldeza.CadContextMenu.MenuCommandParameters.ConcurrentMenuCommandParametersManager.TryPopParameters";
            var arguments = new global::System.Text.StringBuilder();
            // The builder stays empty because the method's only parameter is an out value, so no
            // input is logged.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The out value comes straight from the wrapped call. Only the bool result is
                // logged, never the popped object.
                var returnValue = __item0.TryPopParameters<T>(out parameters);
                
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch(global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
    }
}
#endregion
