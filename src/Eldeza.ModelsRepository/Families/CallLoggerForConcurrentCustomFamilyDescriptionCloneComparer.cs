/*
 * Wraps a concurrent clone comparer and logs every call made through it. Before each call it logs
 * the member name and argument values at debug level. It then times the wrapped call with a
 * stopwatch and logs the return value with the elapsed milliseconds. If the call throws, it logs
 * the exception as a warning and rethrows it. CompareObjects and the ObjectType getter follow the
 * same pattern, and neither alters arguments or results.
 */
using System;
using System.Diagnostics;
using System.Text;

using Eldeza.Interceptors;
using Eldeza.ModelsRepository.CloneComparer;
using Eldeza.ModelsRepository.Objects;

using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.Families
{
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over this wrapper's code.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    public sealed class CallLoggerForConcurrentCustomFamilyDescriptionCloneComparer : IConcurrentObjectCloneComparer
    {
        /// <summary>
        /// This is the wrapped comparer, and every member forwards to it.
        /// </summary>
        private readonly IConcurrentObjectCloneComparer __item0;
        private readonly ILogger _logger;

        /// <summary>
        /// Because the constructor is internal, instances can be created only in this assembly or
        /// its InternalsVisibleTo friends, and both the wrapped comparer and the logger must be
        /// non-null.
        /// </summary>
        internal CallLoggerForConcurrentCustomFamilyDescriptionCloneComparer(IConcurrentObjectCloneComparer __value, ILogger logger)
        {
            #region Parameter check (generated code)
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));
            #endregion // Parameter check (generated code)
            _logger = logger;

            __item0 = __value;
        }
        public bool CompareObjects(IReadOnlyRepositoryObject sourceObject, IReadOnlyRepositoryObject destinationObject)
        {
            // The logged name is a fixed string naming a
            // ConcurrentCustomFamilyDescriptionCloneComparer method rather than this wrapper,
            // whatever comparer is actually wrapped.
            const string methodName = "Eldeza.ModelsRepository.Families.ConcurrentCustomFamilyDescriptionCloneComparer.CompareObjects";
            #region Before method execution (generated code)
            // The argument text comes from an immediately invoked lambda, so both arguments are
            // formatted through ToString on every call, even when debug output is not written.
            _logger.Debug("{MethodName} is called {Arguments}", methodName,
                ((Func<String>)(() =>
                {
                    var parameters = new StringBuilder();
                    parameters.Append($"Eldeza.ModelsRepository.Objects.IReadOnlyRepositoryObject sourceObject = {sourceObject} ");
                    parameters.Append($"Eldeza.ModelsRepository.Objects.IReadOnlyRepositoryObject destinationObject = {destinationObject} ");
                    return parameters.ToString();
                }))());

            // Timing starts after the argument text is built, so only the wrapped call is
            // measured, and a failing call is logged without a duration.
            var __beforeCallStopWatch = Stopwatch.StartNew();
            #endregion // Before method execution (generated code)
            try
            {
                var __returnValue = __item0.CompareObjects(sourceObject, destinationObject);
                #region After method execution with return value (generated code)
                __beforeCallStopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName,
                    __returnValue,
                    __beforeCallStopWatch.ElapsedMilliseconds);
                return __returnValue;
                #endregion // After method execution with return value (generated code)
            }
            catch (Exception e)
            {
                #region After method execution with exception (generated code)
                // The bare throw rethrows the same exception with its original stack trace after
                // the warning is logged.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
                #endregion // After method execution with exception (generated code)
            }
        }
        public Type ObjectType
        {
            get
            {
                const string methodName = "Eldeza.ModelsRepository.Families.ConcurrentCustomFamilyDescriptionCloneComparer.get_ObjectType";
                #region Before method execution (generated code)
                _logger.Debug("{MethodName} is called {Arguments}", methodName,
                    ((Func<String>)(() =>
                    {
                        // The getter takes no arguments, so the logged Arguments text is empty.
                        var parameters = new StringBuilder();
                        return parameters.ToString();
                    }))());

                var __beforeCallStopWatch = Stopwatch.StartNew();
                #endregion // Before method execution (generated code)
                try
                {
                    var __returnValue = __item0.ObjectType;
                    #region After method execution with return value (generated code)
                    __beforeCallStopWatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName,
                        __returnValue,
                        __beforeCallStopWatch.ElapsedMilliseconds);
                    return __returnValue;
                    #endregion // After method execution with return value (generated code)
                }
                catch (Exception e)
                {
                    #region After method execution with exception (generated code)
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                    throw;
                    #endregion // After method execution with exception (generated code)
                }
            }
        }
    }
}
