/*
 * Passes each call through to a wrapped pressure-loss calculator while logging it. A call is
 * logged with its arguments, timed from just before forwarding to just after return, and logged
 * again with its result and duration. If forwarding throws, a warning carries the exception and
 * the same exception is rethrown. Both members share one logger and one wrapped instance.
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
/// Debuggers step over this class's members rather than stopping in them.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForSystemPressureLossCalculator : IPressureLossCalculator
{
    private readonly IPressureLossCalculator __item0;
    private readonly ILogger _logger;

    internal CallLoggerForSystemPressureLossCalculator(IPressureLossCalculator __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    public bool TryCalculatePressureLoss(DirectedConnectionTreeItem item, VentilationSegmentParameters parameters, IReadOnlyDictionary<ConnectionPointTag, NeighborElementParameters> neighborParameters, Temperature temperature, out Pascal pressureLoss)
    {
        // Literal method label written into both the call entry and the result or exception entry,
        // which ties those entries together.
        string _methodName = "Eldeza.Ventilation.PressureLossCalculators.SystemPressureLossCalculator.TryCalculatePressureLoss";
        StringBuilder _argumentsBuilder = new StringBuilder();
        _argumentsBuilder.Append($"Eldeza.ConnectionTree.DirectedConnectionTreeItem item = {item} ");
        _argumentsBuilder.Append($"Eldeza.HVAC.Calculations.VentilationSegmentParameters parameters = {parameters} ");
        _argumentsBuilder.Append($"System.Collections.Generic.IReadOnlyDictionary<Eldeza.HVAC.ValueObjects.ConnectionPointTag, Eldeza.HVAC.Calculations.NeighborElementParameters> neighborParameters = {neighborParameters} ");
        _argumentsBuilder.Append($"Prisarix.Common.ValueObjects.Common.Temperature temperature = {temperature} ");
        // Message template placeholders are filled from the trailing arguments in order: the
        // method label first, then the joined argument text.
        _logger.Debug("{MethodName} is called {Arguments}", _methodName, _argumentsBuilder.ToString());
        var _stopwatch = Stopwatch.StartNew();
        try
        {
            var _result = __item0.TryCalculatePressureLoss(item, parameters, neighborParameters, temperature, out pressureLoss);
            _stopwatch.Stop();
            // Elapsed time covers only the forwarded call; for example, a call of 15.4 ms is
            // logged as 15 because ElapsedMilliseconds drops the fraction.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _methodName, _result, _stopwatch.ElapsedMilliseconds);
            return _result;
        }
        catch (Exception _exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", _methodName, _exception);
            // Rethrowing with a bare throw preserves the stack trace, so the warning entry adds
            // logging without changing how failures behave.
            throw;
        }
    }

    public Type FamilyFacadeType
    {
        get
        {
            string _methodName = "Eldeza.Ventilation.PressureLossCalculators.SystemPressureLossCalculator.get_FamilyFacadeType";
            StringBuilder _argumentsBuilder = new StringBuilder();
            // The getter has no parameters, so an empty string is logged as its arguments.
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
