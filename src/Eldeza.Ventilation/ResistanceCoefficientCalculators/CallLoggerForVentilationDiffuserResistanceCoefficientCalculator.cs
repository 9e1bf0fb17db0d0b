/*
 * Wraps a resistance-coefficient calculator for IDiffuserVentilationEquipment so that each
 * TryCalculate call is logged with its inputs, outcome and duration. Arguments are logged at Debug
 * level first, and the call is then timed and delegated. Afterwards the result and elapsed
 * milliseconds are written at Debug level, or the exception is written as a Warning and rethrown.
 * Besides the wrapped calculator and logger from the constructor, there is no state.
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

/// <summary>Объект, вызывающий логгирование методов объекта <see cref="IResistanceCoefficientCalculator{IDiffuserVentilationEquipment}" /></summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForVentilationDiffuserResistanceCoefficientCalculator : IResistanceCoefficientCalculator<IDiffuserVentilationEquipment>
{
    /// <summary>Инициализирует новый экземпляр класса <see cref="CallLoggerForVentilationDiffuserResistanceCoefficientCalculator" /> c окружением объекта, чьи обращения логгируются</summary>
    /// <param name="__value">Объект, чьи обращения логгируются</param>
    /// <param name="logger">Объект записи в лог</param>
    /// <exception cref="ArgumentNullException">Хотя бы одно из значений <paramref name="__value" /> или <paramref name="logger" /> является пустым</exception>
    internal CallLoggerForVentilationDiffuserResistanceCoefficientCalculator(IResistanceCoefficientCalculator<IDiffuserVentilationEquipment> __value, ILogger logger)
    {
        // Both checks precede the assignments, so an ArgumentNullException leaves no partly
        // initialised wrapper.
        ThrowIf.Argument.IsNull(__value, nameof(__value));
        ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        this.__value = __value;
    }

    /// <summary>
    /// Behaviour is that of the wrapped calculator, and this method only adds log entries around
    /// the delegated call.
    /// </summary>
    public bool TryCalculate(DirectedConnectionTreeItem item, VentilationSegmentParameters parameters, IReadOnlyDictionary<ConnectionPointTag, NeighborElementParameters> neighborParameters, out double resistanceCoefficient)
    {
        // The name is fixed text, not read from the wrapped object's runtime type.
        const string _MethodName = "Eldeza.Ventilation.ResistanceCoefficientCalculators.VentilationDiffuserResistanceCoefficientCalculator.TryCalculate";
        var sbArguments = new StringBuilder();
        sbArguments.Append($"Eldeza.ConnectionTree.DirectedConnectionTreeItem item = {item} ");
        sbArguments.Append($"Eldeza.HVAC.Calculations.VentilationSegmentParameters parameters = {parameters} ");
        sbArguments.Append($"System.Collections.Generic.IReadOnlyDictionary<Eldeza.HVAC.ValueObjects.ConnectionPointTag, Eldeza.HVAC.Calculations.NeighborElementParameters> neighborParameters = {neighborParameters} ");
        // Null arguments appear as empty text after their equals sign, because interpolation
        // renders null as an empty string.
        _logger.Debug("{MethodName} is called {Arguments}", _MethodName, sbArguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = __value.TryCalculate(item, parameters, neighborParameters, out resistanceCoefficient);
            stopwatch.Stop();
            // Durations are whole milliseconds, so a call of 1.9 ms is logged as 1.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _MethodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception e)
        {
            _logger.Warning("{MethodName} throws {@Exception}", _MethodName, e);
            // The exception reaches the caller unchanged after the Warning entry, and no result or
            // duration is logged.
            throw;
        }
    }

    /// <summary>
    /// Set once in the constructor and never null afterwards.
    /// </summary>
    private readonly IResistanceCoefficientCalculator<IDiffuserVentilationEquipment> __value;
    private readonly ILogger _logger;
}
