/*
 * Wraps a pressure loss calculator and logs each call made through it. It writes a debug entry
 * with the method name and arguments, times the forwarded call with a stopwatch, then writes a
 * debug entry with the result and the elapsed milliseconds. A call that throws is logged as a
 * warning with the exception and rethrown unchanged. The logged method names are those of the
 * wrapped plug calculator, so the entries read as its own calls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Eldeza.ConnectionTree;
using Eldeza.HVAC.Calculations;
using Eldeza.HVAC.ValueObjects;
using Eldeza.Interceptors;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Ventilation.PressureLossCalculators;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForVentilationPlugPressureLossCalculator : IPressureLossCalculator
{
    private readonly IPressureLossCalculator _decorated;
    private readonly ILogger _logger;

    /// <summary>
    /// Both arguments are null-checked before they are stored. Unlike the points proxy, this one
    /// receives the decorated object already typed to its single interface.
    /// </summary>
    internal CallLoggerForVentilationPlugPressureLossCalculator(IPressureLossCalculator decorated, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(decorated, nameof(decorated));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        _decorated = decorated;
    }

    /// <summary>
    /// The signature matches the wrapped one exactly, so this proxy can stand in wherever the
    /// interface is expected.
    /// </summary>
    public bool TryCalculatePressureLoss(DirectedConnectionTreeItem item, VentilationSegmentParameters parameters,
        IReadOnlyDictionary<ConnectionPointTag, NeighborElementParameters> neighborParameters,
        Temperature temperature, out Pascal pressureLoss)
    {
        const string methodName =
            "Eldeza.Ventilation.PressureLossCalculators.VentilationPlugPressureLossCalculator.TryCalculatePressureLoss";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ConnectionTree.DirectedConnectionTreeItem item = {item} ");
        arguments.Append($"Eldeza.HVAC.Calculations.VentilationSegmentParameters parameters = {parameters} ");
        arguments.Append($"System.Collections.Generic.IReadOnlyDictionary<Eldeza.HVAC.ValueObjects.ConnectionPointTag, Eldeza.HVAC.Calculations.NeighborElementParameters> neighborParameters = {neighborParameters} ");
        arguments.Append($"Prisarix.Common.ValueObjects.Common.Temperature temperature = {temperature} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // The out value is set by the wrapped calculator and passed straight back. Only the
            // boolean outcome is logged, not the pressure loss itself.
            var result = _decorated.TryCalculatePressureLoss(item, parameters, neighborParameters, temperature,
                out pressureLoss);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result,
                stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // A bare throw keeps the wrapped calculator's stack trace for the caller.
            throw;
        }
    }

    /// <summary>
    /// The getter takes no arguments, so its "is called" entry logs an empty string. The type is
    /// then read from the wrapped calculator and passed through.
    /// </summary>
    public Type FamilyFacadeType
    {
        get
        {
            const string methodName =
                "Eldeza.Ventilation.PressureLossCalculators.VentilationPlugPressureLossCalculator.get_FamilyFacadeType";
            var arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                var result = _decorated.FamilyFacadeType;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result,
                    stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}
