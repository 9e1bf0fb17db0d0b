/*
 * Wraps another repeater provider and forwards each call to it unchanged, adding logging around
 * the call. Every method follows the same steps: it writes a debug entry with a qualified method
 * label and the argument values, then times the inner call with a stopwatch, then logs the
 * returned value and the elapsed milliseconds. If the inner call throws, a warning carrying the
 * exception is written and the exception is rethrown. The instance holds no state besides the
 * wrapped provider and the logger, and both must be supplied at construction.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Prisarix;
using Prisarix.Common.Logging;

namespace Eldeza.Repeater
{
    [System.Diagnostics.DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForRepeaterProvider : IRepeaterProvider
    {
        /// <summary>
        /// The wrapped provider that does the real work; every public method delegates to it with
        /// the same arguments.
        /// </summary>
        private readonly IRepeaterProvider _value;
        private readonly ILogger _logger;

        /// <summary>
        /// Both arguments are checked before either field is set, so a null argument throws from
        /// the guard and no partly initialised instance is produced.
        /// </summary>
        internal CallLoggerForRepeaterProvider(IRepeaterProvider value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            _value = value;
        }

        public IProduct FindOrCreateRepeater(
            RepositoryWriteAccess access, IProductInstance repetitiveProduct,
            bool forceToBeSegment, out bool newRepeaterCreated)
        {
            // The label is built from RepeaterProvider rather than this type's name, so log
            // entries read as calls on the wrapped provider; both FindOrCreateRepeater overloads
            // produce the same label and are told apart only by the logged parameter type.
            const string methodName = $"{nameof(Eldeza)}.{nameof(Eldeza.Repeater)}.{nameof(RepeaterProvider)}.{nameof(FindOrCreateRepeater)}";

            #region String Arguments
            // The argument text is built on every call, whether or not debug logging is enabled;
            // each part ends with a space, and the typeof interpolations print full type names.
            var arguments = new StringBuilder();
            arguments.Append($"{typeof(RepositoryWriteAccess)} {nameof(access)} = {access} ");
            arguments.Append($"{typeof(IProductInstance)} {nameof(repetitiveProduct)} = {repetitiveProduct} ");
            arguments.Append($"bool {nameof(forceToBeSegment)} = {forceToBeSegment} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            #endregion

            // Timing starts only after the call entry is logged, so the measured milliseconds
            // cover the inner call alone.
            var stopWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The out flag is assigned by the inner call and passed straight back to the
                // caller without being read or logged here.
                var returnValue = _value.FindOrCreateRepeater(access, repetitiveProduct, forceToBeSegment, out newRepeaterCreated);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopWatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (Exception exception)
            {
                // On failure the stopwatch is left running and no elapsed time is logged; the bare
                // throw rethrows the same exception with its original stack trace.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        public IProduct FindOrCreateRepeater(
        RepositoryWriteAccess access, IProduct repetitiveProduct,
        bool forceToBeSegment, out bool newRepeaterCreated)
        {
            const string methodName = $"{nameof(Eldeza)}.{nameof(Eldeza.Repeater)}.{nameof(RepeaterProvider)}.{nameof(FindOrCreateRepeater)}";

            #region String Arguments
            var arguments = new StringBuilder();
            arguments.Append($"{typeof(RepositoryWriteAccess)} {nameof(access)} = {access} ");
            arguments.Append($"{typeof(IProduct)} {nameof(repetitiveProduct)} = {repetitiveProduct} ");
            arguments.Append($"bool {nameof(forceToBeSegment)} = {forceToBeSegment} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            #endregion

            var stopWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var returnValue = _value.FindOrCreateRepeater(access, repetitiveProduct, forceToBeSegment, out newRepeaterCreated);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopWatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Same logging pattern as the lookups, with no out parameter to pass through.
        /// </summary>
        public IProduct CreateRepeater(RepositoryWriteAccess access, IProduct repetitiveProduct, bool forceToBeSegment)
        {
            const string methodName = $"{nameof(Eldeza)}.{nameof(Eldeza.Repeater)}.{nameof(RepeaterProvider)}.{nameof(CreateRepeater)}";

            #region String Arguments
            var arguments = new StringBuilder();
            arguments.Append($"{typeof(RepositoryWriteAccess)} {nameof(access)} = {access} ");
            arguments.Append($"{typeof(IProduct)} {nameof(repetitiveProduct)} = {repetitiveProduct} ");
            arguments.Append($"bool {nameof(forceToBeSegment)} = {forceToBeSegment} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            #endregion

            var stopWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var returnValue = _value.CreateRepeater(access, repetitiveProduct, forceToBeSegment);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopWatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        public IEnumerable<IProduct> FindRepeaters(RepositoryWriteAccess access, IProduct repetitiveProduct)
        {
            const string methodName = $"{nameof(Eldeza)}.{nameof(Eldeza.Repeater)}.{nameof(RepeaterProvider)}.{nameof(FindRepeaters)}";

            #region String Arguments
            var arguments = new StringBuilder();
            arguments.Append($"{typeof(RepositoryWriteAccess)} {nameof(access)} = {access} ");
            arguments.Append($"{typeof(IProduct)} {nameof(repetitiveProduct)} = {repetitiveProduct} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            #endregion

            var stopWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The sequence is returned as it is, so if it is evaluated lazily, the logged time
                // excludes its enumeration and the logged return value is the sequence object
                // rather than its items.
                var returnValue = _value.FindRepeaters(access, repetitiveProduct);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopWatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}
