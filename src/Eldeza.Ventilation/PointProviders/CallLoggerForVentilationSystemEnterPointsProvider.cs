/*
 * Wraps one object that serves both as a connection-points calculator and as a length calculator,
 * and forwards each member to it with logging. The constructor stores the same instance under both
 * interface views. GetPoints and the two getters go through the first view, and GetLength goes
 * through the second. Every member logs its name and formatted arguments at debug level, times
 * only the inner call, and logs the result with the elapsed milliseconds. On failure it logs a
 * warning and rethrows the original exception.
 */
#nullable disable
#pragma warning disable

namespace Eldeza.Ventilation.PointProviders
{
    using Eldeza.EquipmentConnectionPoints;
    using Eldeza.HVAC.ValueObjects;
    using Eldeza.Interceptors;
    using Eldeza.ModelsRepository.PredefinedFamilies;
    using Prisarix.Collections.WriteProtected.Constant.Set;
    using Prisarix.Common.Guard;
    using Prisarix.Common.Logging;
    using Prisarix.Common.ValueObjects.Common;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Text;

    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForVentilationSystemEnterPointsProvider : 
        IEquipmentConnectionPointsCalculator,
        IEquipmentLengthCalculator
    {
        private readonly IEquipmentConnectionPointsCalculator __item0;
        private readonly IEquipmentLengthCalculator __item1;
        private readonly ILogger _logger;

        /// <summary>
        /// The value is typed object so that one instance can fill both roles. A value lacking
        /// either interface makes the matching cast throw InvalidCastException.
        /// </summary>
        internal CallLoggerForVentilationSystemEnterPointsProvider(object __value, ILogger logger)
        {
            // The guard matters because casting null succeeds and yields null. Without it, a null
            // would only fail later, at the first forwarded call.
            ThrowIf.Argument.IsNull(__value);
            ThrowIf.Argument.IsNull(logger);

            this._logger = logger;
            // Both fields refer to the same object, viewed through different interfaces.
            this.__item0 = (IEquipmentConnectionPointsCalculator) __value;
            this.__item1 = (IEquipmentLengthCalculator) __value;
        }

        /// <summary>
        /// This is an explicit interface implementation, so GetPoints is reachable only through an
        /// IEquipmentConnectionPointsCalculator reference. It is not reachable through the proxy's
        /// own type.
        /// </summary>
        List<EquipmentConnectionPoint> IEquipmentConnectionPointsCalculator.GetPoints(IPredefinedFamilyFacade facade, in TransformationMatrixStruct collectedTransformation)
        {
            const string methodFullName = "Eldeza.Ventilation.PointProviders.VentilationSystemEnterPointsProvider.GetPoints";
            var methodArgumentsBuilder = new StringBuilder();
            // Interpolation formats each argument with its ToString, and a null facade appears as
            // an empty value. The string is built before the debug call, whether or not that level
            // is written.
            methodArgumentsBuilder.Append($"Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamilyFacade facade = {facade} ");
            // The matrix arrives as a read-only reference and is formatted through its ToString
            // for the log.
            methodArgumentsBuilder.Append($"Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct collectedTransformation = {collectedTransformation} ");
            this._logger.Debug("{MethodName} is called {Arguments}", methodFullName, methodArgumentsBuilder.ToString());
            var stopWatch = Stopwatch.StartNew();
            try
            {
                // The inner call receives the same facade and matrix, so the result is exactly the
                // inner calculator's.
                var returnValue = this.__item0.GetPoints(facade, collectedTransformation);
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

        /// <summary>
        /// Unlike GetPoints, this is public, so it can be called on the proxy directly.
        /// </summary>
        public Distance GetLength(IPredefinedFamilyFacade familyFacade, ConnectionPointTag startTag, ConnectionPointTag endTag)
        {
            const string methodFullName = "Eldeza.Ventilation.PointProviders.VentilationSystemEnterPointsProvider.GetLength";
            var methodArgumentsBuilder = new StringBuilder();
            methodArgumentsBuilder.Append($"Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamilyFacade familyFacade = {familyFacade} ");
            methodArgumentsBuilder.Append($"Eldeza.HVAC.ValueObjects.ConnectionPointTag startTag = {startTag} ");
            // Both tags are logged in start-then-end order, matching the parameter order passed
            // on.
            methodArgumentsBuilder.Append($"Eldeza.HVAC.ValueObjects.ConnectionPointTag endTag = {endTag} ");
            this._logger.Debug("{MethodName} is called {Arguments}", methodFullName, methodArgumentsBuilder.ToString());
            var stopWatch = Stopwatch.StartNew();
            try
            {
                // This is the only member forwarded through the length-calculator view.
                var returnValue = this.__item1.GetLength(familyFacade, startTag, endTag);
                stopWatch.Stop();
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodFullName, returnValue, stopWatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch(Exception __exception)
            {
                // The warning names the failing member and its exception, and `throw;` keeps the
                // original stack trace for the caller.
                this._logger.Warning("{MethodName} throws {@Exception}", methodFullName, __exception);
                throw;
            }
        }

        public Type FamilyFacadeType
        {
            get
            {
                // The getter logs an empty argument string, because it has no parameters.
                const string methodFullName = "Eldeza.Ventilation.PointProviders.VentilationSystemEnterPointsProvider.get_FamilyFacadeType";
                var methodArgumentsBuilder = new StringBuilder();
                this._logger.Debug("{MethodName} is called {Arguments}", methodFullName, methodArgumentsBuilder.ToString());
                var stopWatch = Stopwatch.StartNew();
                try
                {
                    // The value is read through the connection-points view.
                    var returnValue = this.__item0.FamilyFacadeType;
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

        public ConstantSet<ConnectionPointTag> ConnectionPointTags
        {
            get
            {
                const string methodFullName = "Eldeza.Ventilation.PointProviders.VentilationSystemEnterPointsProvider.get_ConnectionPointTags";
                var methodArgumentsBuilder = new StringBuilder();
                this._logger.Debug("{MethodName} is called {Arguments}", methodFullName, methodArgumentsBuilder.ToString());
                var stopWatch = Stopwatch.StartNew();
                try
                {
                    // The returned set is passed back exactly as the inner calculator returns it.
                    var returnValue = this.__item0.ConnectionPointTags;
                    stopWatch.Stop();
                    this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodFullName, returnValue, stopWatch.ElapsedMilliseconds);
                    return returnValue;
                }
                catch(Exception __exception)
                {
                    // A failure here is logged and rethrown, like the other members, so callers
                    // see the inner exception.
                    this._logger.Warning("{MethodName} throws {@Exception}", methodFullName, __exception);
                    throw;
                }
            }
        }
    }
}
