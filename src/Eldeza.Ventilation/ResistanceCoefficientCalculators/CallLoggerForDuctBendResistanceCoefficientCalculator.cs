/*
 * Adds call logging to a calculator of resistance coefficients for IDuctBendVentilationEquipment
 * while leaving its behaviour intact. TryCalculate formats its inputs and logs them at Debug
 * level, then times the delegated call with a Stopwatch. It then logs either the returned flag
 * with the milliseconds taken or, on an exception, a Warning before rethrowing. Both collaborators
 * arrive through the constructor and never change afterwards.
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

/// <summary>Объект, вызывающий логгирование методов объекта <see cref="IResistanceCoefficientCalculator{IDuctBendVentilationEquipment}" /></summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForDuctBendResistanceCoefficientCalculator : IResistanceCoefficientCalculator<IDuctBendVentilationEquipment>
{
    /// <summary>Инициализирует новый экземпляр класса <see cref="CallLoggerForDuctBendResistanceCoefficientCalculator" /> c окружением объекта, чьи обращения логгируются</summary>
    /// <param name="__value">Объект, чьи обращения логгируются</param>
    /// <param name="logger">Объект записи в лог</param>
    /// <exception cref="ArgumentNullException">Хотя бы одно из значений <paramref name="__value" /> или <paramref name="logger" /> является пустым</exception>
    internal CallLoggerForDuctBendResistanceCoefficientCalculator(IResistanceCoefficientCalculator<IDuctBendVentilationEquipment> __value, ILogger logger)
    {
        ThrowIf.Argument.IsNull(__value, nameof(__value));
        ThrowIf.Argument.IsNull(logger, nameof(logger));
        // Assignment happens only after both guards pass, so the readonly fields are never null
        // once the object exists.
        _logger = logger;
        this.__value = __value;
    }

    public bool TryCalculate(DirectedConnectionTreeItem item, VentilationSegmentParameters parameters, IReadOnlyDictionary<ConnectionPointTag, NeighborElementParameters> neighborParameters, out double resistanceCoefficient)
    {
        // Every entry carries this fixed text as its name, independent of the actual class of the
        // wrapped calculator.
        const string _MethodName = "Eldeza.Ventilation.ResistanceCoefficientCalculators.DuctBendResistanceCoefficientCalculator.TryCalculate";
        var sbArguments = new StringBuilder();
        sbArguments.Append($"Eldeza.ConnectionTree.DirectedConnectionTreeItem item = {item} ");
        sbArguments.Append($"Eldeza.HVAC.Calculations.VentilationSegmentParameters parameters = {parameters} ");
        sbArguments.Append($"System.Collections.Generic.IReadOnlyDictionary<Eldeza.HVAC.ValueObjects.ConnectionPointTag, Eldeza.HVAC.Calculations.NeighborElementParameters> neighborParameters = {neighborParameters} ");
        _logger.Debug("{MethodName} is called {Arguments}", _MethodName, sbArguments.ToString());
        // Started after the entry log, so building and writing the argument text does not inflate
        // the measured time.
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = __value.TryCalculate(item, parameters, neighborParameters, out resistanceCoefficient);
            stopwatch.Stop();
            // ElapsedMilliseconds is truncated to whole milliseconds, so a 0.7 ms call is logged
            // as 0.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _MethodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception e)
        {
            _logger.Warning("{MethodName} throws {@Exception}", _MethodName, e);
            // A bare throw preserves the original stack trace for callers, and the elapsed time is
            // not logged on this path.
            throw;
        }
    }

    private readonly IResistanceCoefficientCalculator<IDuctBendVentilationEquipment> __value;
    private readonly ILogger _logger;
}
