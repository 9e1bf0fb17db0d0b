/*
 * Logs each TryCalculate call made on a wrapped resistance-coefficient calculator for cross
 * ventilation equipment, then passes the call through unchanged. The arguments are written at
 * Debug level before delegating, and the boolean result and elapsed milliseconds after a normal
 * return. If the call throws, a Warning with the exception is written before it is rethrown. The
 * wrapped calculator and the logger are fixed in the constructor and are the only state kept
 * between calls.
 */
using Eldeza.ConnectionTree;
using Eldeza.HVAC.Calculations;
using Eldeza.HVAC.ValueObjects;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.VentilationData;
using System.Collections.Generic;
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace Eldeza.Ventilation.ResistanceCoefficientCalculators;

/// <summary>Объект, вызывающий логгирование методов объекта <see cref="IResistanceCoefficientCalculator{ICrossVentilationEquipment}" /></summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForCrossVentilationEquipmentResistanceCoefficientCalculator : IResistanceCoefficientCalculator<ICrossVentilationEquipment>
{
    /// <summary>Инициализирует новый экземпляр класса <see cref="CallLoggerForCrossVentilationEquipmentResistanceCoefficientCalculator" /> c окружением объекта, чьи обращения логгируются</summary>
    /// <param name="__value">Объект, чьи обращения логгируются</param>
    /// <param name="logger">Объект записи в лог</param>
    /// <exception cref="ArgumentNullException">Хотя бы одно из значений <paramref name="__value" /> или <paramref name="logger" /> является пустым</exception>
    internal CallLoggerForCrossVentilationEquipmentResistanceCoefficientCalculator(IResistanceCoefficientCalculator<ICrossVentilationEquipment> __value, ILogger logger)
    {
        // Both null checks run before either field is assigned, so construction fails with
        // ArgumentNullException and TryCalculate can rely on both fields being set.
        ThrowIf.Argument.IsNull(__value, nameof(__value));
        ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        this.__value = __value;
    }

    public bool TryCalculate(DirectedConnectionTreeItem item, VentilationSegmentParameters parameters, IReadOnlyDictionary<ConnectionPointTag, NeighborElementParameters> neighborParameters, out double resistanceCoefficient)
    {
        // The reported name is a fixed string, not taken from the runtime type of the wrapped
        // object, so it stays the same whatever implementation is passed in.
        const string _MethodName = "Eldeza.Ventilation.ResistanceCoefficientCalculators.CrossVentilationEquipmentResistanceCoefficientCalculator.TryCalculate";
        var sbArguments = new StringBuilder();
        sbArguments.Append($"Eldeza.ConnectionTree.DirectedConnectionTreeItem item = {item} ");
        sbArguments.Append($"Eldeza.HVAC.Calculations.VentilationSegmentParameters parameters = {parameters} ");
        sbArguments.Append($"System.Collections.Generic.IReadOnlyDictionary<Eldeza.HVAC.ValueObjects.ConnectionPointTag, Eldeza.HVAC.Calculations.NeighborElementParameters> neighborParameters = {neighborParameters} ");
        // Logged before the stopwatch starts, so the time spent writing this entry is not part of
        // the reported duration.
        _logger.Debug("{MethodName} is called {Arguments}", _MethodName, sbArguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = __value.TryCalculate(item, parameters, neighborParameters, out resistanceCoefficient);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _MethodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception e)
        {
            _logger.Warning("{MethodName} throws {@Exception}", _MethodName, e);
            // A bare throw keeps the original stack trace, and no duration is logged on this path.
            throw;
        }
    }

    private readonly IResistanceCoefficientCalculator<ICrossVentilationEquipment> __value;
    private readonly ILogger _logger;
}
