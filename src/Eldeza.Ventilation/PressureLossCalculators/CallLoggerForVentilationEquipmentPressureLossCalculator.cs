/*
 * Adds logging to a wrapped pressure-loss calculator by implementing the same interface and
 * forwarding to it. Each call logs the method label and arguments, forwards, then logs the
 * returned value with the elapsed whole milliseconds. If the wrapped call throws, it logs a
 * warning with the exception and rethrows. Callers get the wrapped calculator's results and
 * failures unchanged.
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

/// <summary>
/// Debuggers step over this class's members instead of stopping in them.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForVentilationEquipmentPressureLossCalculator : IPressureLossCalculator
{
    /// <summary>
    /// The wrapped calculator; all results come from it.
    /// </summary>
    private readonly IPressureLossCalculator __item0;
    private readonly ILogger _logger;

    /// <summary>
    /// Both arguments must be non-null; the guard runs before the fields are assigned.
    /// </summary>
    internal CallLoggerForVentilationEquipmentPressureLossCalculator(IPressureLossCalculator __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    public bool TryCalculatePressureLoss(DirectedConnectionTreeItem item, VentilationSegmentParameters parameters, IReadOnlyDictionary<ConnectionPointTag, NeighborElementParameters> neighborParameters, Temperature temperature, out Pascal pressureLoss)
    {
        string _methodName = "Eldeza.Ventilation.PressureLossCalculators.VentilationEquipmentPressureLossCalculator.TryCalculatePressureLoss";
        StringBuilder _argumentsBuilder = new StringBuilder();
        // Each piece ends with a space, so the joined argument text has a trailing space after the
        // temperature.
        _argumentsBuilder.Append($"Eldeza.ConnectionTree.DirectedConnectionTreeItem item = {item} ");
        _argumentsBuilder.Append($"Eldeza.HVAC.Calculations.VentilationSegmentParameters parameters = {parameters} ");
        _argumentsBuilder.Append($"System.Collections.Generic.IReadOnlyDictionary<Eldeza.HVAC.ValueObjects.ConnectionPointTag, Eldeza.HVAC.Calculations.NeighborElementParameters> neighborParameters = {neighborParameters} ");
        _argumentsBuilder.Append($"Prisarix.Common.ValueObjects.Common.Temperature temperature = {temperature} ");
        _logger.Debug("{MethodName} is called {Arguments}", _methodName, _argumentsBuilder.ToString());
        var _stopwatch = Stopwatch.StartNew();
        try
        {
            // The wrapped call fills pressureLoss; this wrapper neither reads nor adjusts it, and
            // only the Boolean result is logged.
            var _result = __item0.TryCalculatePressureLoss(item, parameters, neighborParameters, temperature, out pressureLoss);
            _stopwatch.Stop();
            // Duration is logged in whole milliseconds, so a 0.8 ms call appears as 0.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _methodName, _result, _stopwatch.ElapsedMilliseconds);
            return _result;
        }
        catch (Exception _exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", _methodName, _exception);
            throw;
        }
    }

    public Type FamilyFacadeType
    {
        get
        {
            string _methodName = "Eldeza.Ventilation.PressureLossCalculators.VentilationEquipmentPressureLossCalculator.get_FamilyFacadeType";
            StringBuilder _argumentsBuilder = new StringBuilder();
            // With no getter arguments, the builder's ToString is an empty string, which is logged
            // as the Arguments value.
            _logger.Debug("{MethodName} is called {Arguments}", _methodName, _argumentsBuilder.ToString());
            var _stopwatch = Stopwatch.StartNew();
            try
            {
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
