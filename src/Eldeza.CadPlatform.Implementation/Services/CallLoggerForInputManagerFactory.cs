/*
 * Logs each call to an IInputManagerFactory and forwards it to the wrapped factory. Create logs
 * its placeholder argument at Debug and times the inner Create. It then logs a fixed placeholder
 * in place of the returned InputManager, together with the elapsed milliseconds; on an exception
 * it logs a Warning and rethrows.
 */
#nullable enable

using System;
using System.Diagnostics;
using System.Text;

using Eldeza.CadPlatform.Services;
using Eldeza.Interceptors;
using Prisarix.CadInterop.Services;
using Prisarix.Common;
using Prisarix.Common.Logging;

namespace Eldeza.CadPlatform.Implementation.Services
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForInputManagerFactory : Eldeza.CadPlatform.Services.IInputManagerFactory
    {
        /// <summary>
        /// The factory that does the real work; the InputManager it returns is passed back
        /// unchanged.
        /// </summary>
        private readonly Eldeza.CadPlatform.Services.IInputManagerFactory __value;
        private readonly ILogger _logger;

        internal CallLoggerForInputManagerFactory(Eldeza.CadPlatform.Services.IInputManagerFactory __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);

            _logger = logger;
            this.__value = __value;
        }

        /// <summary>
        /// Two InputManager types meet here: the CadInterop one comes in and the CadPlatform one
        /// goes out. Both namespaces are imported, so each type is written fully qualified.
        /// </summary>
        public Eldeza.CadPlatform.Services.InputManager Create(Prisarix.CadInterop.Services.InputManager inputManager)
        {
            const string methodName = "Eldeza.CadPlatform.Implementation.Services.InputManagerFactory.Create";
        
            var messageParameters = new StringBuilder();
            messageParameters.Append($"Prisarix.CadInterop.Services.InputManager inputManager = RefLike type without ToString() method ");
            
            _logger.Debug("{MethodName} is called {Arguments}", methodName, messageParameters.ToString());
            
            var stopWatch = Stopwatch.StartNew();
            try
            {
                var returnValue = __value.Create(inputManager);
                
                stopWatch.Stop();
                // The return value is replaced by a fixed string in the log, so the created object
                // is never formatted.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, "RefLike type without ToString() method", stopWatch.ElapsedMilliseconds);
                
                return returnValue;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
    }
}
