/*
 * Passes every TryCalculate call for IDuckVentilationEquipment through to a wrapped calculator and
 * records it in the log on the way. The call and its three arguments are written at Debug level
 * first. A normal return adds the result and the time taken, while a thrown exception is logged as
 * a Warning and then propagated unchanged. No state exists besides the wrapped calculator and the
 * logger set in the constructor.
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

/// <summary>Объект, вызывающий логгирование методов объекта <see cref="IResistanceCoefficientCalculator{IDuckVentilationEquipment}" /></summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForDuckResistanceCoefficientCalculator : IResistanceCoefficientCalculator<IDuckVentilationEquipment>
{
    /// <summary>Инициализирует новый экземпляр класса <see cref="CallLoggerForDuckResistanceCoefficientCalculator" /> c окружением объекта, чьи обращения логгируются</summary>
    /// <param name="__value">Объект, чьи обращения логгируются</param>
    /// <param name="logger">Объект записи в лог</param>
    /// <exception cref="ArgumentNullException">Хотя бы одно из значений <paramref name="__value" /> или <paramref name="logger" /> является пустым</exception>
    internal CallLoggerForDuckResistanceCoefficientCalculator(IResistanceCoefficientCalculator<IDuckVentilationEquipment> __value, ILogger logger)
    {
        // A null argument throws ArgumentNullException before any field is assigned, and the later
        // unguarded uses of both fields depend on this check.
        ThrowIf.Argument.IsNull(__value, nameof(__value));
        ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        this.__value = __value;
    }

    /// <summary>
    /// Whatever the wrapped calculator writes to resistanceCoefficient reaches the caller directly,
    /// because the out parameter is forwarded by reference.
    /// </summary>
    public bool TryCalculate(DirectedConnectionTreeItem item, VentilationSegmentParameters parameters, IReadOnlyDictionary<ConnectionPointTag, NeighborElementParameters> neighborParameters, out double resistanceCoefficient)
    {
        const string _MethodName = "Eldeza.Ventilation.ResistanceCoefficientCalculators.DuckResistanceCoefficientCalculator.TryCalculate";
        var sbArguments = new StringBuilder();
        // Each argument is formatted by string interpolation, so a null argument shows as nothing
        // after the equals sign instead of throwing.
        sbArguments.Append($"Eldeza.ConnectionTree.DirectedConnectionTreeItem item = {item} ");
        sbArguments.Append($"Eldeza.HVAC.Calculations.VentilationSegmentParameters parameters = {parameters} ");
        sbArguments.Append($"System.Collections.Generic.IReadOnlyDictionary<Eldeza.HVAC.ValueObjects.ConnectionPointTag, Eldeza.HVAC.Calculations.NeighborElementParameters> neighborParameters = {neighborParameters} ");
        _logger.Debug("{MethodName} is called {Arguments}", _MethodName, sbArguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = __value.TryCalculate(item, parameters, neighborParameters, out resistanceCoefficient);
            stopwatch.Stop();
            // The duration excludes this log call, because the stopwatch was stopped just before
            // it.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _MethodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception e)
        {
            _logger.Warning("{MethodName} throws {@Exception}", _MethodName, e);
            throw;
        }
    }

    private readonly IResistanceCoefficientCalculator<IDuckVentilationEquipment> __value;
    private readonly ILogger _logger;
}
