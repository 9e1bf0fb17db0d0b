/*
 * Decorates a wrapped pressure-loss calculator with call logging. Each member logs its name and
 * arguments at debug level, times the forwarded call with a stopwatch, and logs the result with
 * the time. On an exception it logs a warning and rethrows. The wrapper adds no logic of its own,
 * so the values callers see are those of the wrapped instance.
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
internal sealed class CallLoggerForDuctBendPressureLossCalculator : IPressureLossCalculator
{
    /// <summary>
    /// Every call on this wrapper is forwarded to this instance, the only source of results.
    /// </summary>
    private readonly IPressureLossCalculator __item0;
    private readonly ILogger _logger;

    /// <summary>
    /// Both dependencies go through the null guard before being stored, so later members use them
    /// without further checks.
    /// </summary>
    internal CallLoggerForDuctBendPressureLossCalculator(IPressureLossCalculator __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    public bool TryCalculatePressureLoss(DirectedConnectionTreeItem item, VentilationSegmentParameters parameters, IReadOnlyDictionary<ConnectionPointTag, NeighborElementParameters> neighborParameters, Temperature temperature, out Pascal pressureLoss)
    {
        // Fixed label written into every log entry of this method; it is a literal, so renaming
        // types does not change what the logs show.
        string _methodName = "Eldeza.Ventilation.PressureLossCalculators.DuctBendPressureLossCalculator.TryCalculatePressureLoss";
        StringBuilder _argumentsBuilder = new StringBuilder();
        _argumentsBuilder.Append($"Eldeza.ConnectionTree.DirectedConnectionTreeItem item = {item} ");
        _argumentsBuilder.Append($"Eldeza.HVAC.Calculations.VentilationSegmentParameters parameters = {parameters} ");
        _argumentsBuilder.Append($"System.Collections.Generic.IReadOnlyDictionary<Eldeza.HVAC.ValueObjects.ConnectionPointTag, Eldeza.HVAC.Calculations.NeighborElementParameters> neighborParameters = {neighborParameters} ");
        _argumentsBuilder.Append($"Prisarix.Common.ValueObjects.Common.Temperature temperature = {temperature} ");
        _logger.Debug("{MethodName} is called {Arguments}", _methodName, _argumentsBuilder.ToString());
        var _stopwatch = Stopwatch.StartNew();
        try
        {
            // pressureLoss is passed through as out, so the wrapped calculator writes it directly;
            // if that call throws, the exception propagates and the caller gets no value.
            var _result = __item0.TryCalculatePressureLoss(item, parameters, neighborParameters, temperature, out pressureLoss);
            // The clock stops only on the success path; when the call throws, no elapsed time is
            // logged.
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

    public Type FamilyFacadeType
    {
        get
        {
            string _methodName = "Eldeza.Ventilation.PressureLossCalculators.DuctBendPressureLossCalculator.get_FamilyFacadeType";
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
                _logger.Warning("{MethodName} throws {@Exception}", _methodName, _exception);
                throw;
            }
        }
    }
}
