/*
 * Logs each intercepted call at debug level with its argument values, and then its return value
 * and duration. If the call throws, it logs a warning with the exception and rethrows it. The
 * ILogger comes by reflection from a non-public instance property named Logger on the calling
 * object, so every class that uses this interceptor needs such a property.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using System.Diagnostics;

namespace Eldeza.CadCommands.ExecutionValidator
{
    internal sealed class CallLoggerInterceptor : IInterceptor
    {
        public object InterceptCall(object callingClass, object realClass, object[] arguments,
            object interceptorData, MethodInfo method, Func<string, object[], object> functionToCall)
        {
            MethodSignatureDescription mSignature = MethodSignatureDescription.Create(method);
            // The null-forgiving operators do no checking, so without that property the lookup
            // throws before the target method runs.
            ILogger logger = (ILogger)callingClass.GetType().GetProperty(
                "Logger", BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(callingClass, null)!;
            StringBuilder argsAndValues = new StringBuilder();
            for (int i = 0; i < mSignature.ParameterCount; i++)
            {
                argsAndValues.Append($"{mSignature.ParameterTypeNames[i]} {mSignature.ParameterNames[i]}" +
                    $" = {arguments[i]} ");
            }

            logger.Debug("{MethodName} is called {Arguments}", mSignature.HandlingMethodName, 
                argsAndValues.ToString());
            // The stopwatch starts after the arguments are logged, so the elapsed time covers only
            // the target call.
            Stopwatch st = Stopwatch.StartNew();
            try
            {
                object result = functionToCall(mSignature.MethodName, arguments);
                st.Stop();
                logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", 
                    mSignature.HandlingMethodName, result, st.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                logger.Warning("{MethodName} throws {@Exception}", mSignature.HandlingMethodName, exception);
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }
        }
    }
}
