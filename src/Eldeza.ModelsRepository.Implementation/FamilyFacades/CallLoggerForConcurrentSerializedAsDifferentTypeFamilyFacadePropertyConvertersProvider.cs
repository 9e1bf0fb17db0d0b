/*
 * Forwards GetConverter to a wrapped provider of the same interface and returns its converter
 * unchanged. The two Type arguments are logged at debug level before the call. On return, the
 * converter and the elapsed milliseconds are logged. An exception from the wrapped provider is
 * logged as a warning and then rethrown, so this layer adds logging without changing what callers
 * receive.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersProvider : IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersProvider
    {
        private readonly IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersProvider _inner;
        private readonly ILogger _logger;

        internal CallLoggerForConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersProvider(
            IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersProvider inner,
            ILogger logger
        )
        {
            // Rejecting null dependencies here means GetConverter never has to guard its fields.
            Guard.ThrowIf.Argument.IsNull(inner, "__value");
            Guard.ThrowIf.Argument.IsNull(logger, "logger");
            _logger = logger;
            _inner = inner;
        }

        public ISerializedAsDifferentTypeFamilyFacadePropertyConverter GetConverter(Type serializedValueType, Type propertyType)
        {
            string methodName = "Eldeza.ModelsRepository.Implementation.FamilyFacades.ConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersProvider.GetConverter";
            StringBuilder arguments = new StringBuilder();
            arguments.Append($"System.Type serializedValueType = {serializedValueType} ");
            arguments.Append($"System.Type propertyType = {propertyType} ");
            // Each Type is written through its ToString, and a null Type becomes empty text in the
            // interpolated string, so logging itself does not throw on null arguments.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                ISerializedAsDifferentTypeFamilyFacadePropertyConverter result = _inner.GetConverter(serializedValueType, propertyType);
                // Stopping before the return log keeps the log write out of the measured time, so
                // the reported milliseconds reflect only the inner lookup.
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                // A bare throw preserves the original exception and its stack trace, while the
                // stopwatch is simply dropped without reporting a duration.
                throw;
            }
        }
    }
}
