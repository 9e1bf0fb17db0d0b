/*
 * Stands in front of another IAerodynamicCalculator and adds logging around its one method.
 * Calculate writes a debug entry with the argument text and times the delegated call with a
 * stopwatch. It then writes a debug entry with the result and the elapsed milliseconds. If the
 * inner call throws, it writes a warning carrying the exception and rethrows it; the arguments and
 * the return value pass through unchanged.
 */
using System.Diagnostics;
using System.Text;
using Eldeza.ConnectionTree;
using Eldeza.HVAC.ValueObjects;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.CommonValueObjects;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;

namespace Eldeza.Ventilation.Reactors;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForAerodynamicCalculator : IAerodynamicCalculator
{
    /// <summary>
    /// Receives every call unchanged; its result or exception is what the caller sees.
    /// </summary>
    private readonly IAerodynamicCalculator __item0;
    private readonly ILogger _logger;

    internal CallLoggerForAerodynamicCalculator(IAerodynamicCalculator __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        __item0 = __value;
    }

    public ConstantDictionary<ProductInstanceId, AerodynamicCalculationResult> Calculate(ReadOnlyList<IConnectionTreeItem> roots, IReadOnlyDictionary<ProductInstanceId, IReadOnlyDictionary<ConnectionPointTag, Area>> areas, IEnumerable<IdentifiedAirConsumption> editableAirConsumptions)
    {
        // Built from nameof parts, so the log names AerodynamicCalculator.Calculate, not this
        // wrapper.
        var methodName = $"{nameof(Eldeza)}.{nameof(Ventilation)}.{nameof(Reactors)}.{nameof(AerodynamicCalculator)}.{nameof(Calculate)}";

        var arguments = new StringBuilder();
        // The roots list is not formatted; a fixed text stands in its place, so its items never
        // reach the log.
        arguments.Append("Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Eldeza.ConnectionTree.IConnectionTreeItem> roots = RefLike type without ToString() method ");
        arguments.Append($"System.Collections.Generic.IReadOnlyDictionary<Eldeza.ModelsRepository.DataProvider.ProductInstanceId, System.Collections.Generic.IReadOnlyDictionary<Eldeza.HVAC.ValueObjects.ConnectionPointTag, Prisarix.Common.ValueObjects.Common.Area>> areas = {areas} ");
        arguments.Append($"System.Collections.Generic.IEnumerable<Eldeza.Ventilation.Reactors.IdentifiedAirConsumption> editableAirConsumptions = {editableAirConsumptions} ");

        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        // Started after the entry log and stopped before the exit log, so the time covers only the
        // inner call.
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var __result = __item0.Calculate(roots, areas, editableAirConsumptions);

            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);

            return __result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // A bare throw keeps the original stack trace; no elapsed time is logged on this path.
            throw;
        }
    }
}
