/*
 * Records in the log each call to TryCalculate on a wrapped resistance-coefficient calculator for
 * ITeeVentilationEquipment, without changing its arguments, result or exceptions. Input values are
 * logged at Debug level before delegating. A successful return logs the flag and the elapsed whole
 * milliseconds, and a thrown exception is logged as a Warning and rethrown. The wrapper holds only
 * the calculator and logger that its constructor checks and stores.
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

/// <summary>Объект, вызывающий логгирование методов объекта <see cref="IResistanceCoefficientCalculator{ITeeVentilationEquipment}" /></summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForTeeVentilationEquipmentResistanceCoefficientCalculator : IResistanceCoefficientCalculator<ITeeVentilationEquipment>
{
    /// <summary>Инициализирует новый экземпляр класса <see cref="CallLoggerForTeeVentilationEquipmentResistanceCoefficientCalculator" /> c окружением объекта, чьи обращения логгируются</summary>
    /// <param name="__value">Объект, чьи обращения логгируются</param>
    /// <param name="logger">Объект записи в лог</param>
    /// <exception cref="ArgumentNullException">Хотя бы одно из значений <paramref name="__value" /> или <paramref name="logger" /> является пустым</exception>
    internal CallLoggerForTeeVentilationEquipmentResistanceCoefficientCalculator(IResistanceCoefficientCalculator<ITeeVentilationEquipment> __value, ILogger logger)
    {
        // The logger is checked too, because every path of TryCalculate writes to it without a
        // null test.
        ThrowIf.Argument.IsNull(__value, nameof(__value));
        ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        this.__value = __value;
    }

    /// <summary>
    /// All four inputs and the out parameter go to the wrapped calculator unchanged, so its
    /// contract applies to callers of this wrapper.
    /// </summary>
    public bool TryCalculate(DirectedConnectionTreeItem item, VentilationSegmentParameters parameters, IReadOnlyDictionary<ConnectionPointTag, NeighborElementParameters> neighborParameters, out double resistanceCoefficient)
    {
        // This constant is the name every entry reports, whatever class the wrapped object
        // actually is.
        const string _MethodName = "Eldeza.Ventilation.ResistanceCoefficientCalculators.TeeVentilationEquipmentResistanceCoefficientCalculator.TryCalculate";
        var sbArguments = new StringBuilder();
        sbArguments.Append($"Eldeza.ConnectionTree.DirectedConnectionTreeItem item = {item} ");
        sbArguments.Append($"Eldeza.HVAC.Calculations.VentilationSegmentParameters parameters = {parameters} ");
        sbArguments.Append($"System.Collections.Generic.IReadOnlyDictionary<Eldeza.HVAC.ValueObjects.ConnectionPointTag, Eldeza.HVAC.Calculations.NeighborElementParameters> neighborParameters = {neighborParameters} ");
        // The argument text is passed as one template value, so the log sees a single string
        // rather than three separate values.
        _logger.Debug("{MethodName} is called {Arguments}", _MethodName, sbArguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = __value.TryCalculate(item, parameters, neighborParameters, out resistanceCoefficient);
            // Stopping here keeps the next log call out of the measured time.
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _MethodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception e)
        {
            _logger.Warning("{MethodName} throws {@Exception}", _MethodName, e);
            // A bare throw rethrows the same exception with its stack trace intact.
            throw;
        }
    }

    private readonly IResistanceCoefficientCalculator<ITeeVentilationEquipment> __value;
    private readonly ILogger _logger;
}
