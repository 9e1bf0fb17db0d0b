/*
 * Forwards TryCalculate for ILinearVentilationEquipment to a wrapped calculator and surrounds the
 * call with log entries. The steps run in a fixed order: describe the arguments at Debug level,
 * start a stopwatch, delegate, and then stop the stopwatch and log the result with the duration.
 * An exception skips the result entry, is logged as a Warning, and continues to the caller. The
 * only state is the wrapped calculator and logger supplied at construction.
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

/// <summary>Объект, вызывающий логгирование методов объекта <see cref="IResistanceCoefficientCalculator{ILinearVentilationEquipment}" /></summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForLinearVentilationEquipmentResistanceCoefficientCalculator : IResistanceCoefficientCalculator<ILinearVentilationEquipment>
{
    /// <summary>Инициализирует новый экземпляр класса <see cref="CallLoggerForLinearVentilationEquipmentResistanceCoefficientCalculator" /> c окружением объекта, чьи обращения логгируются</summary>
    /// <param name="__value">Объект, чьи обращения логгируются</param>
    /// <param name="logger">Объект записи в лог</param>
    /// <exception cref="ArgumentNullException">Хотя бы одно из значений <paramref name="__value" /> или <paramref name="logger" /> является пустым</exception>
    internal CallLoggerForLinearVentilationEquipmentResistanceCoefficientCalculator(IResistanceCoefficientCalculator<ILinearVentilationEquipment> __value, ILogger logger)
    {
        // Validation comes before assignment, so no instance can exist with a null calculator or
        // logger.
        ThrowIf.Argument.IsNull(__value, nameof(__value));
        ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        this.__value = __value;
    }

    /// <summary>
    /// The out value comes solely from the wrapped calculator, and this method neither reads nor
    /// alters it.
    /// </summary>
    public bool TryCalculate(DirectedConnectionTreeItem item, VentilationSegmentParameters parameters, IReadOnlyDictionary<ConnectionPointTag, NeighborElementParameters> neighborParameters, out double resistanceCoefficient)
    {
        const string _MethodName = "Eldeza.Ventilation.ResistanceCoefficientCalculators.LinearVentilationEquipmentResistanceCoefficientCalculator.TryCalculate";
        var sbArguments = new StringBuilder();
        sbArguments.Append($"Eldeza.ConnectionTree.DirectedConnectionTreeItem item = {item} ");
        sbArguments.Append($"Eldeza.HVAC.Calculations.VentilationSegmentParameters parameters = {parameters} ");
        sbArguments.Append($"System.Collections.Generic.IReadOnlyDictionary<Eldeza.HVAC.ValueObjects.ConnectionPointTag, Eldeza.HVAC.Calculations.NeighborElementParameters> neighborParameters = {neighborParameters} ");
        // The entry is written before timing begins, so the logged duration covers only the
        // delegated call.
        _logger.Debug("{MethodName} is called {Arguments}", _MethodName, sbArguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = __value.TryCalculate(item, parameters, neighborParameters, out resistanceCoefficient);
            stopwatch.Stop();
            // A false result is logged and returned exactly like true, so a failed calculation is
            // not treated as an error here.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _MethodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception e)
        {
            // Only this path logs at Warning and the other two entries use Debug, so with Debug
            // output off only failures appear.
            _logger.Warning("{MethodName} throws {@Exception}", _MethodName, e);
            throw;
        }
    }

    private readonly IResistanceCoefficientCalculator<ILinearVentilationEquipment> __value;
    private readonly ILogger _logger;
}
