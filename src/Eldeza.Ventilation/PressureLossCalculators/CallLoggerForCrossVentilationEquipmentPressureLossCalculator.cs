/*
 * Logs every call made through a wrapped pressure loss calculator and otherwise passes it straight
 * through. For the calculation method and the facade type getter alike, it writes a Debug entry
 * with the argument text, times the forwarded call with a stopwatch, and writes a second Debug
 * entry with the returned value and the milliseconds taken. An exception produces a Warning entry
 * holding the exception object and is then rethrown, so behaviour seen by callers is unchanged.
 * The method name in every entry is the fixed cross ventilation calculator name, regardless of
 * which instance was injected.
 */
using System;
using System.Text;
using Eldeza.ConnectionTree;
using Eldeza.HVAC.Calculations;
using Eldeza.HVAC.ValueObjects;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Stopwatch = System.Diagnostics.Stopwatch;

namespace Eldeza.Ventilation.PressureLossCalculators
{
    [Eldeza.Interceptors.InterceptorProxyClass]
    [System.Diagnostics.DebuggerStepThrough]
    internal sealed class CallLoggerForCrossVentilationEquipmentPressureLossCalculator : global::Eldeza.HVAC.Calculations.IPressureLossCalculator
    {
        /// <summary>
        /// The instance that does the real work; it is set once and never replaced.
        /// </summary>
        private readonly global::Eldeza.HVAC.Calculations.IPressureLossCalculator __item0;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
        
        /// <summary>
        /// The guards run before the fields are set, so a null argument fails construction instead
        /// of failing a later call.
        /// </summary>
        internal CallLoggerForCrossVentilationEquipmentPressureLossCalculator(global::Eldeza.HVAC.Calculations.IPressureLossCalculator __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.Argument.IsNull(__value);
            global::Prisarix.Common.Guard.Argument.IsNull(logger);
            _logger = logger;
            __item0 = __value;
        }
        public bool TryCalculatePressureLoss(global::Eldeza.ConnectionTree.DirectedConnectionTreeItem item, global::Eldeza.HVAC.Calculations.VentilationSegmentParameters parameters, global::System.Collections.Generic.IReadOnlyDictionary<global::Eldeza.HVAC.ValueObjects.ConnectionPointTag, global::Eldeza.HVAC.Calculations.NeighborElementParameters> neighborParameters, global::Prisarix.Common.ValueObjects.Common.Temperature temperature, out global::Prisarix.Common.InternationalSystemOfUnits.Pascal pressureLoss)
        {
            const string __methodName = "Eldeza.Ventilation.PressureLossCalculators.CrossVentilationEquipmentPressureLossCalculator.TryCalculatePressureLoss";
            // Builds one line listing type, name and ToString value of each input argument.
            // pressureLoss is not listed because it is an out parameter.
            var __arguments = $"{new StringBuilder().Append($"Eldeza.ConnectionTree.DirectedConnectionTreeItem item = {item} ").Append($"Eldeza.HVAC.Calculations.VentilationSegmentParameters parameters = {parameters} ").Append($"System.Collections.Generic.IReadOnlyDictionary<Eldeza.HVAC.ValueObjects.ConnectionPointTag, Eldeza.HVAC.Calculations.NeighborElementParameters> neighborParameters = {neighborParameters} ").Append($"Prisarix.Common.ValueObjects.Common.Temperature temperature = {temperature} ")}";
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments);
            var __stopwatch = Stopwatch.StartNew();
            try
            {
                // The out value comes straight from the wrapped instance. Only the boolean result
                // and the timing are logged, not the computed loss.
                bool __result = __item0.TryCalculatePressureLoss(item, parameters, neighborParameters, temperature, out pressureLoss);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception ex)
            {
                // No elapsed time is written on failure, since the stopwatch is stopped only on
                // the success path. A bare throw rethrows the same exception with its stack trace
                // intact.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
                throw;
            }
        }
        public System.Type FamilyFacadeType
        {
            get
            {
                const string __methodName = "Eldeza.Ventilation.PressureLossCalculators.CrossVentilationEquipmentPressureLossCalculator.get_FamilyFacadeType";
                // There are no arguments to a property getter, so an empty builder is rendered.
                var __arguments = $"{new StringBuilder()}";
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments);
                var __stopwatch = Stopwatch.StartNew();
                try
                {
                    // The wrapped value is returned without change after logging.
                    var __result = __item0.FamilyFacadeType;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
                    throw;
                }
            }
        }
    }
}
