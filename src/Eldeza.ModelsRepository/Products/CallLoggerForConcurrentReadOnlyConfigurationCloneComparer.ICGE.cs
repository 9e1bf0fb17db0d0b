/*
 * Applies the same logging proxy pattern to CloneComparer.IConcurrentObjectCloneComparer.
 * CompareObjects and the ObjectType getter each log their call, forward it to the wrapped
 * comparer, and log the result with the elapsed milliseconds; on failure they write a Warning and
 * rethrow. The class is public, but its constructor is internal, so it can only be created from
 * inside this assembly.
 */
using Eldeza.Interceptors;
using System;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ModelsRepository.Products
{
    /// <summary>Включает опцию ведения протокола для экземпляра <see cref="CloneComparer.IConcurrentObjectCloneComparer"/>.</summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    public sealed class CallLoggerForConcurrentReadOnlyConfigurationCloneComparer : CloneComparer.IConcurrentObjectCloneComparer
    {
        /// <summary>
        /// The wrapped comparer that receives every forwarded call.
        /// </summary>
        private readonly CloneComparer.IConcurrentObjectCloneComparer __item0;
        private readonly Prisarix.Common.Logging.ILogger _logger;
        internal CallLoggerForConcurrentReadOnlyConfigurationCloneComparer(CloneComparer.IConcurrentObjectCloneComparer __value, Prisarix.Common.Logging.ILogger logger)
        {
            // Both the comparer and the logger must be non-null.
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }
        /// <inheritdoc/>
        public bool CompareObjects(Objects.IReadOnlyRepositoryObject sourceObject, Objects.IReadOnlyRepositoryObject destinationObject)
        {
            // The name points to ConcurrentReadOnlyConfigurationCloneComparer, so entries are
            // attributed to the wrapped comparer.
            var methodName = "Eldeza.ModelsRepository.Products.ConcurrentReadOnlyConfigurationCloneComparer.CompareObjects";
            var stringBuilder = new StringBuilder();
            stringBuilder.Append($"Eldeza.ModelsRepository.Objects.IReadOnlyRepositoryObject sourceObject = {sourceObject} ");
            stringBuilder.Append($"Eldeza.ModelsRepository.Objects.IReadOnlyRepositoryObject destinationObject = {destinationObject} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            var sw = Stopwatch.StartNew();
            try
            {
                // Both objects are forwarded in the same order, and the bool is returned as it is.
                var result = __item0.CompareObjects(sourceObject, destinationObject);
                sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, sw.ElapsedMilliseconds);
                return result;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <inheritdoc/>
        public Type ObjectType
        {
            get
            {
                // The property is logged under its accessor name get_ObjectType, just as a method
                // would be.
                var methodName = "Eldeza.ModelsRepository.Products.ConcurrentReadOnlyConfigurationCloneComparer.get_ObjectType";
                // With no arguments the builder stays empty, so the Arguments placeholder receives
                // an empty string.
                var stringBuilder = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
                var sw = Stopwatch.StartNew();
                try
                {
                    var result = __item0.ObjectType;
                    sw.Stop();
                    // The Type returned by the wrapped comparer is logged and then passed back
                    // unchanged.
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, sw.ElapsedMilliseconds);
                    return result;
                }
                catch (Exception ex)
                {
                    // The getter also logs and rethrows, so a failure reading ObjectType reaches
                    // the caller intact.
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                    throw;
                }
            }
        }
    }
}
