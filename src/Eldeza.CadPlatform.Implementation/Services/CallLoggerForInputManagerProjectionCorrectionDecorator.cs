/*
 * Logs each Decorate call on a wrapped IDecorator for IInputManagerDelegate and forwards it. The
 * object to decorate is formatted into the argument text and the inner Decorate is timed. Its
 * result is logged with the elapsed milliseconds; an exception is logged as a Warning and
 * rethrown.
 */
#nullable enable

using System;
using System.Diagnostics;
using System.Text;

using Eldeza.CadPlatform.Services;
using Eldeza.Container;
using Eldeza.Interceptors;
using Prisarix.Common;
using Prisarix.Common.Logging;

namespace Eldeza.CadPlatform.Implementation.Services
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForInputManagerProjectionCorrectionDecorator : IDecorator<Eldeza.CadPlatform.Services.IInputManagerDelegate>
    {
        /// <summary>
        /// The decorator that builds the result; this wrapper returns whatever it returns, without
        /// wrapping it again.
        /// </summary>
        private readonly IDecorator<Eldeza.CadPlatform.Services.IInputManagerDelegate> __value;
        private readonly ILogger _logger;

        internal CallLoggerForInputManagerProjectionCorrectionDecorator(IDecorator<Eldeza.CadPlatform.Services.IInputManagerDelegate> __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);

            _logger = logger;
            this.__value = __value;
        }

        public Eldeza.CadPlatform.Services.IInputManagerDelegate Decorate(Eldeza.CadPlatform.Services.IInputManagerDelegate @object)
        {
            const string methodName = "Eldeza.CadPlatform.Implementation.Services.InputManagerProjectionCorrectionDecorator.Decorate";
        
            var messageParameters = new StringBuilder();
            // Unlike the InputManager placeholders in the other wrappers, the delegate is
            // formatted through its ToString, so the log shows whatever that returns; a null
            // object shows as empty.
            messageParameters.Append($"Eldeza.CadPlatform.Services.IInputManagerDelegate object = {@object} ");
            
            _logger.Debug("{MethodName} is called {Arguments}", methodName, messageParameters.ToString());
            
            var stopWatch = Stopwatch.StartNew();
            try
            {
                var returnValue = __value.Decorate(@object);
                
                stopWatch.Stop();
                // The returned delegate goes into the template as ReturnValue, so its own
                // formatting decides what the log shows.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopWatch.ElapsedMilliseconds);
                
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
