/*
 * Forwards pressure-loss calculations and the family facade type lookup to a wrapped calculator,
 * and surrounds each with logging. Before forwarding, a member logs a fixed method label and its
 * arguments. Afterwards it logs the result and the whole milliseconds taken, or on failure logs
 * the exception as a warning and rethrows it. Nothing is cached or changed between caller and
 * wrapped instance.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Eldeza.ConnectionTree;
using Eldeza.HVAC.Calculations;
using Eldeza.HVAC.ValueObjects;
using Eldeza.Interceptors;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Ventilation.PressureLossCalculators;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForVentilationDiffuserPressureLossCalculator : IPressureLossCalculator
{
    private readonly IPressureLossCalculator __item0;
    /// <summary>
    /// Logger shared by both members for call, result and exception entries.
    /// </summary>
    private readonly ILogger _logger;

    internal CallLoggerForVentilationDiffuserPressureLossCalculator(IPressureLossCalculator __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    public bool TryCalculatePressureLoss(DirectedConnectionTreeItem item, VentilationSegmentParameters parameters, IReadOnlyDictionary<ConnectionPointTag, NeighborElementParameters> neighborParameters, Temperature temperature, out Pascal pressureLoss)
    {
        // The label is a constant string, so it stays the same however the wrapped instance's type
        // is named.
        string _methodName = "Eldeza.Ventilation.PressureLossCalculators.VentilationDiffuserPressureLossCalculator.TryCalculatePressureLoss";
        StringBuilder _argumentsBuilder = new StringBuilder();
        _argumentsBuilder.Append($"Eldeza.ConnectionTree.DirectedConnectionTreeItem item = {item} ");
        _argumentsBuilder.Append($"Eldeza.HVAC.Calculations.VentilationSegmentParameters parameters = {parameters} ");
        _argumentsBuilder.Append($"System.Collections.Generic.IReadOnlyDictionary<Eldeza.HVAC.ValueObjects.ConnectionPointTag, Eldeza.HVAC.Calculations.NeighborElementParameters> neighborParameters = {neighborParameters} ");
        _argumentsBuilder.Append($"Prisarix.Common.ValueObjects.Common.Temperature temperature = {temperature} ");
        // Logged before the stopwatch starts: argument formatting adds to the call's cost but not
        // to the reported time.
        _logger.Debug("{MethodName} is called {Arguments}", _methodName, _argumentsBuilder.ToString());
        // StartNew creates and starts the stopwatch in one step, so each call gets its own timer
        // and concurrent calls do not share one.
        var _stopwatch = Stopwatch.StartNew();
        try
        {
            var _result = __item0.TryCalculatePressureLoss(item, parameters, neighborParameters, temperature, out pressureLoss);
            _stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _methodName, _result, _stopwatch.ElapsedMilliseconds);
            return _result;
        }
        catch (Exception _exception)
        {
            // The exception is logged without the elapsed time, since the stopwatch is not read on
            // this path.
            _logger.Warning("{MethodName} throws {@Exception}", _methodName, _exception);
            throw;
        }
    }

    public Type FamilyFacadeType
    {
        get
        {
            string _methodName = "Eldeza.Ventilation.PressureLossCalculators.VentilationDiffuserPressureLossCalculator.get_FamilyFacadeType";
            StringBuilder _argumentsBuilder = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", _methodName, _argumentsBuilder.ToString());
            var _stopwatch = Stopwatch.StartNew();
            try
            {
                // Read from the wrapped instance on each access; the wrapper keeps no copy of the
                // Type.
                var _result = __item0.FamilyFacadeType;
                _stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _methodName, _result, _stopwatch.ElapsedMilliseconds);
                return _result;
            }
            catch (Exception _exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", _methodName, _exception);
                throw;
            }
        }
    }
}
