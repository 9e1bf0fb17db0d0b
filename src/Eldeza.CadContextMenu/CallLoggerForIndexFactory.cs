/*
 * Forwards Next to a wrapped index factory unchanged. It logs the call, the returned number and
 * the elapsed milliseconds at Debug, and logs any exception at Warning before rethrowing it with
 * its original stack trace. The logged method name is a fixed string naming the wrapped class.
 */
#region Auto-generated classes for interception

namespace Eldeza.CadContextMenu
{ 
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
    internal sealed class CallLoggerForIndexFactory : IIndexFactory
    {
        private readonly IIndexFactory __item0;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
        
        internal CallLoggerForIndexFactory(IIndexFactory __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            __item0 = __value;
        }

        public uint Next()
        {
            var methodName = "Eldeza.CadContextMenu.IndexFactory.Next";
            // Next has no parameters, so this builder stays empty and the Arguments value is
            // logged as empty text.
            var arguments = new global::System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The returned value is passed back as is; logging never changes it.
                var returnValue = __item0.Next();
                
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
