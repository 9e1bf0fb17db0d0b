/*
 * Wraps another joint-elements equipment types source and forwards both property reads to it
 * unchanged, adding logging around each read. Each getter logs a debug entry, times the inner
 * read, and logs the result with the elapsed milliseconds. If the inner read throws, it logs a
 * warning and rethrows. The logged method names are fixed strings naming the ventilation source's
 * getters, whatever instance is wrapped.
 */
#nullable disable
#pragma warning disable

namespace Eldeza.Ventilation.JointElementsSelectionProfile
{
    using Eldeza.Interceptors;
    using Eldeza.JointElementsSelectionProfile.EquipmentTypes;
    using Eldeza.ModelsRepository.DataProvider;
    using Prisarix.Collections.WriteProtected.Constant.List;
    using Prisarix.Common.Guard;
    using Prisarix.Common.Logging;
    using System;
    using System.Diagnostics;
    using System.Text;

    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForVentilationJointElementsEquipmentTypesSource : IJointElementsEquipmentTypesSource
    {
        /// <summary>
        /// The wrapped source that every property read is forwarded to.
        /// </summary>
        private readonly IJointElementsEquipmentTypesSource __item0;
        private readonly ILogger _logger;

        internal CallLoggerForVentilationJointElementsEquipmentTypesSource(IJointElementsEquipmentTypesSource __value, ILogger logger)
        {
            // Both guards run before any field is set, so a null argument fails construction and
            // no proxy is left half-built.
            ThrowIf.Argument.IsNull(__value);
            ThrowIf.Argument.IsNull(logger);

            this._logger = logger;
            this.__item0 = __value;
        }

        public JointElementsProfileType ProfileType
        {
            get
            {
                const string methodFullName = "Eldeza.Ventilation.JointElementsSelectionProfile.VentilationJointElementsEquipmentTypesSource.get_ProfileType";
                // Getters take no arguments, so this builder stays empty and the entry log carries
                // an empty argument string.
                var methodArgumentsBuilder = new StringBuilder();
                this._logger.Debug("{MethodName} is called {Arguments}", methodFullName, methodArgumentsBuilder.ToString());
                // The stopwatch starts after the entry log, so the elapsed time covers only the
                // inner read.
                var stopWatch = Stopwatch.StartNew();
                try
                {
                    var returnValue = this.__item0.ProfileType;
                    stopWatch.Stop();
                    this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodFullName, returnValue, stopWatch.ElapsedMilliseconds);
                    return returnValue;
                }
                catch(Exception __exception)
                {
                    // `throw;` rethrows the same exception with its stack trace intact. No elapsed
                    // time is logged on this path.
                    this._logger.Warning("{MethodName} throws {@Exception}", methodFullName, __exception);
                    throw;
                }
            }
        }

        public ConstantList<SelectionProfileJointElementType> OrderedEquipmentTypes
        {
            get
            {
                const string methodFullName = "Eldeza.Ventilation.JointElementsSelectionProfile.VentilationJointElementsEquipmentTypesSource.get_OrderedEquipmentTypes";
                var methodArgumentsBuilder = new StringBuilder();
                this._logger.Debug("{MethodName} is called {Arguments}", methodFullName, methodArgumentsBuilder.ToString());
                var stopWatch = Stopwatch.StartNew();
                try
                {
                    // The proxy passes back whatever list the inner source returns, without
                    // copying it.
                    var returnValue = this.__item0.OrderedEquipmentTypes;
                    stopWatch.Stop();
                    this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodFullName, returnValue, stopWatch.ElapsedMilliseconds);
                    return returnValue;
                }
                catch(Exception __exception)
                {
                    this._logger.Warning("{MethodName} throws {@Exception}", methodFullName, __exception);
                    throw;
                }
            }
        }
    }
}
