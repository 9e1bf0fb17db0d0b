/*
 * Adds logging around a wrapped calculator of resistance coefficients for
 * ISystemEnterVentilationEquipment, forwarding each TryCalculate call as it is. The method name
 * and three arguments are logged at Debug level before the call. The returned flag and the time in
 * milliseconds follow on success. On an exception, a Warning holding it is logged and the same
 * exception is rethrown. The wrapped calculator and logger, fixed at construction, are the only
 * state.
 */
using Eldeza.ConnectionTree;
using Eldeza.HVAC.Calculations;
using Eldeza.HVAC.ValueObjects;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.VentilationData;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace Eldeza.Ventilation.ResistanceCoefficientCalculators;

/// <summary>Объект, вызывающий логгирование методов объекта <see cref="IResistanceCoefficientCalculator{ISystemEnterVentilationEquipment}" /></summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForVentilationSystemEnterResistanceCoefficientCalculator : IResistanceCoefficientCalculator<ISystemEnterVentilationEquipment>
{
    /// <summary>Инициализирует новый экземпляр класса <see cref="CallLoggerForVentilationSystemEnterResistanceCoefficientCalculator" /> c окружением объекта, чьи обращения логгируются</summary>
    /// <param name="__value">Объект, чьи обращения логгируются</param>
    /// <param name="logger">Объект записи в лог</param>
    /// <exception cref="ArgumentNullException">Хотя бы одно из значений <paramref name="__value" /> или <paramref name="logger" /> является пустым</exception>
    internal CallLoggerForVentilationSystemEnterResistanceCoefficientCalculator(IResistanceCoefficientCalculator<ISystemEnterVentilationEquipment> __value, ILogger logger)
    {
        // Null checks run first, so a missing calculator or logger fails at construction rather
        // than on the first call.
        ThrowIf.Argument.IsNull(__value, nameof(__value));
        ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        this.__value = __value;
    }

    /// <summary>
    /// The out parameter is forwarded by reference, so the coefficient the wrapped calculator
    /// assigns is what the caller receives.
    /// </summary>
    public bool TryCalculate(DirectedConnectionTreeItem item, VentilationSegmentParameters parameters, IReadOnlyDictionary<ConnectionPointTag, NeighborElementParameters> neighborParameters, out double resistanceCoefficient)
    {
        // Every entry reports this fixed name, regardless of which implementation is wrapped.
        const string _MethodName = "Eldeza.Ventilation.ResistanceCoefficientCalculators.VentilationSystemEnterResistanceCoefficientCalculator.TryCalculate";
        var sbArguments = new StringBuilder();
        // Each argument is rendered through its own ToString, so the detail in the log depends on
        // how that type formats itself.
        sbArguments.Append($"Eldeza.ConnectionTree.DirectedConnectionTreeItem item = {item} ");
        sbArguments.Append($"Eldeza.HVAC.Calculations.VentilationSegmentParameters parameters = {parameters} ");
        sbArguments.Append($"System.Collections.Generic.IReadOnlyDictionary<Eldeza.HVAC.ValueObjects.ConnectionPointTag, Eldeza.HVAC.Calculations.NeighborElementParameters> neighborParameters = {neighborParameters} ");
        _logger.Debug("{MethodName} is called {Arguments}", _MethodName, sbArguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = __value.TryCalculate(item, parameters, neighborParameters, out resistanceCoefficient);
            stopwatch.Stop();
            // The stopwatch is already stopped, so only the delegated call is timed and a
            // sub-millisecond call shows 0.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _MethodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception e)
        {
            // Failures go out at Warning level while the other entries use Debug, so failures stay
            // visible when Debug output is off.
            _logger.Warning("{MethodName} throws {@Exception}", _MethodName, e);
            throw;
        }
    }

    /// <summary>
    /// Readonly, and assigned only after its null check in the constructor.
    /// </summary>
    private readonly IResistanceCoefficientCalculator<ISystemEnterVentilationEquipment> __value;
    private readonly ILogger _logger;
}
