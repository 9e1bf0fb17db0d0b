/*
 * Wraps an IColorByVelocityCalculator and logs its Calculate call around delegation. It writes
 * debug entries on entry and on return, the latter carrying the resulting color map and the
 * elapsed milliseconds. When the inner call throws, it logs a warning with the exception and then
 * rethrows it. Results and arguments pass through untouched.
 */
using System.Diagnostics;
using System.Text;
using Eldeza.ConnectionTree;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.Logging;
using Eldeza.CommonValueObjects;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;

namespace Eldeza.Ventilation.Reactors;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForColorByVelocityCalculator : IColorByVelocityCalculator
{
    private readonly IColorByVelocityCalculator __item0;
    private readonly ILogger _logger;

    internal CallLoggerForColorByVelocityCalculator(IColorByVelocityCalculator __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        __item0 = __value;
    }

    public ConstantDictionary<ProductInstanceId, Color> Calculate(ReadOnlyList<IConnectionTreeItem> roots, ReadOnlyDictionary<ProductInstanceId, Speed> velocities)
    {
        var methodName = $"{nameof(Eldeza)}.{nameof(Ventilation)}.{nameof(Reactors)}.{nameof(ColorByVelocityCalculator)}.{nameof(Calculate)}";

        var arguments = new StringBuilder();
        // Neither argument is formatted: both roots and velocities are logged as fixed text, so
        // the entry log carries only parameter types and names.
        arguments.Append("Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Eldeza.ConnectionTree.IConnectionTreeItem> roots = RefLike type without ToString() method ");
        arguments.Append("Prisarix.Collections.WriteProtected.ReadOnly.Dictionary.ReadOnlyDictionary<Eldeza.ModelsRepository.DataProvider.ProductInstanceId, Prisarix.Common.ValueObjects.Common.Speed> velocities = RefLike type without ToString() method ");

        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        // Timing starts after the entry log so that building and writing it is not counted.
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var __result = __item0.Calculate(roots, velocities);

            stopwatch.Stop();
            // Unlike the arguments, the result is handed to the logger as the return value.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);

            return __result;
        }
        catch (Exception exception)
        {
            // On failure the stopwatch is never read; only the exception is reported.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}
