/*
 * Logs and times every call made to a wrapped pressure-loss calculator without altering it. The
 * pressure-loss method records its four inputs as text, forwards them with the out pressure, and
 * records the Boolean result. The family facade getter records its Type result the same way.
 * Failures from the wrapped call are logged as warnings and rethrown unchanged.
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
internal sealed class CallLoggerForLinearVentilationEquipmentPressureLossCalculator : IPressureLossCalculator
{
    private readonly IPressureLossCalculator __item0;
    private readonly ILogger _logger;

    /// <summary>
    /// The wrapped calculator and the logger are both required; they are guarded against null and
    /// then held for the wrapper's lifetime.
    /// </summary>
    internal CallLoggerForLinearVentilationEquipmentPressureLossCalculator(IPressureLossCalculator __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    public bool TryCalculatePressureLoss(DirectedConnectionTreeItem item, VentilationSegmentParameters parameters, IReadOnlyDictionary<ConnectionPointTag, NeighborElementParameters> neighborParameters, Temperature temperature, out Pascal pressureLoss)
    {
        string _methodName = "Eldeza.Ventilation.PressureLossCalculators.LinearVentilationEquipmentPressureLossCalculator.TryCalculatePressureLoss";
        StringBuilder _argumentsBuilder = new StringBuilder();
        // Each argument is formatted through its ToString via interpolation, and the four pieces
        // are joined with trailing spaces into one log value.
        _argumentsBuilder.Append($"Eldeza.ConnectionTree.DirectedConnectionTreeItem item = {item} ");
        _argumentsBuilder.Append($"Eldeza.HVAC.Calculations.VentilationSegmentParameters parameters = {parameters} ");
        _argumentsBuilder.Append($"System.Collections.Generic.IReadOnlyDictionary<Eldeza.HVAC.ValueObjects.ConnectionPointTag, Eldeza.HVAC.Calculations.NeighborElementParameters> neighborParameters = {neighborParameters} ");
        _argumentsBuilder.Append($"Prisarix.Common.ValueObjects.Common.Temperature temperature = {temperature} ");
        _logger.Debug("{MethodName} is called {Arguments}", _methodName, _argumentsBuilder.ToString());
        // Started after the call is logged, so only the wrapped call is measured, in whole
        // milliseconds.
        var _stopwatch = Stopwatch.StartNew();
        try
        {
            var _result = __item0.TryCalculatePressureLoss(item, parameters, neighborParameters, temperature, out pressureLoss);
            _stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _methodName, _result, _stopwatch.ElapsedMilliseconds);
            // The Boolean from the wrapped calculator is returned untouched; a false result is
            // logged the same way as true.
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
            string _methodName = "Eldeza.Ventilation.PressureLossCalculators.LinearVentilationEquipmentPressureLossCalculator.get_FamilyFacadeType";
            StringBuilder _argumentsBuilder = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", _methodName, _argumentsBuilder.ToString());
            var _stopwatch = Stopwatch.StartNew();
            try
            {
                // The wrapped getter is read once per access, and its value is passed back without
                // caching.
                var _result = __item0.FamilyFacadeType;
                _stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _methodName, _result, _stopwatch.ElapsedMilliseconds);
                return _result;
            }
            catch (Exception _exception)
            {
                // Logged as a warning rather than at debug level, so failures can still appear
                // where debug entries are filtered out.
                _logger.Warning("{MethodName} throws {@Exception}", _methodName, _exception);
                throw;
            }
        }
    }
}
