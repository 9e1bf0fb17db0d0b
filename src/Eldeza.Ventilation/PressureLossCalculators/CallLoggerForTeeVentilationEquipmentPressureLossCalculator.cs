/*
 * Wraps a pressure-loss calculator so that every call to it is logged and timed, while callers see
 * the same behaviour. The arguments go to a debug entry, and the wrapped instance computes the
 * result and the out pressure. A second debug entry then records the result and the elapsed
 * milliseconds. An exception instead produces a warning entry and is rethrown.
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
internal sealed class CallLoggerForTeeVentilationEquipmentPressureLossCalculator : IPressureLossCalculator
{
    /// <summary>
    /// Instance that performs the calculation; this class only forwards to it.
    /// </summary>
    private readonly IPressureLossCalculator __item0;
    private readonly ILogger _logger;

    /// <summary>
    /// Rejects a null calculator or logger up front, so neither field is null when the members run.
    /// </summary>
    internal CallLoggerForTeeVentilationEquipmentPressureLossCalculator(IPressureLossCalculator __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    public bool TryCalculatePressureLoss(DirectedConnectionTreeItem item, VentilationSegmentParameters parameters, IReadOnlyDictionary<ConnectionPointTag, NeighborElementParameters> neighborParameters, Temperature temperature, out Pascal pressureLoss)
    {
        string _methodName = "Eldeza.Ventilation.PressureLossCalculators.TeeVentilationEquipmentPressureLossCalculator.TryCalculatePressureLoss";
        StringBuilder _argumentsBuilder = new StringBuilder();
        _argumentsBuilder.Append($"Eldeza.ConnectionTree.DirectedConnectionTreeItem item = {item} ");
        _argumentsBuilder.Append($"Eldeza.HVAC.Calculations.VentilationSegmentParameters parameters = {parameters} ");
        // The dictionary is interpolated as a single value, so what appears depends on that
        // instance's ToString; its entries are not listed here.
        _argumentsBuilder.Append($"System.Collections.Generic.IReadOnlyDictionary<Eldeza.HVAC.ValueObjects.ConnectionPointTag, Eldeza.HVAC.Calculations.NeighborElementParameters> neighborParameters = {neighborParameters} ");
        _argumentsBuilder.Append($"Prisarix.Common.ValueObjects.Common.Temperature temperature = {temperature} ");
        _logger.Debug("{MethodName} is called {Arguments}", _methodName, _argumentsBuilder.ToString());
        var _stopwatch = Stopwatch.StartNew();
        try
        {
            // All four inputs and the out parameter are passed through unchanged, so the wrapped
            // calculator alone decides the result and the pressure value.
            var _result = __item0.TryCalculatePressureLoss(item, parameters, neighborParameters, temperature, out pressureLoss);
            _stopwatch.Stop();
            // The result and the duration are logged together, and only after a normal return.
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
            string _methodName = "Eldeza.Ventilation.PressureLossCalculators.TeeVentilationEquipmentPressureLossCalculator.get_FamilyFacadeType";
            StringBuilder _argumentsBuilder = new StringBuilder();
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
                // An exception from the getter is handled like one from the calculation: it is
                // logged as a warning and rethrown as is.
                _logger.Warning("{MethodName} throws {@Exception}", _methodName, _exception);
                throw;
            }
        }
    }
}
