/*
 * Wraps an IValueObjectsComparatorsGenerator to log each Generate call. The type definitions
 * argument goes to Debug, then the returned comparator list with elapsed milliseconds goes to
 * Debug. A thrown exception goes to Warning and is rethrown unchanged.
 */
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ValueObjectsComparison.Comparators;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForEnumCollectionComparatorsGenerator : IValueObjectsComparatorsGenerator
{
    /// <summary>
    /// The generator whose output is returned as-is.
    /// </summary>
    private readonly IValueObjectsComparatorsGenerator __item0;

    private readonly ILogger _logger;

    internal CallLoggerForEnumCollectionComparatorsGenerator(IValueObjectsComparatorsGenerator __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    public ConstantList<IValueObjectComparator> Generate(IReadOnlyList<ITypeDefinition> typeDefinitions)
    {
        // Fixed text naming the wrapped generator's method, not this wrapper's.
        var _methodName = "Eldeza.ValueObjectsComparison.Comparators.EnumCollectionComparatorsGenerator.Generate";
        var btr = new StringBuilder();
        // The list is interpolated through its own ToString, so what appears depends on the
        // concrete list type rather than on the definitions it holds.
        btr.Append($"System.Collections.Generic.IReadOnlyList<Eldeza.ModelsRepository.DataProvider.ITypeDefinition> typeDefinitions = {typeDefinitions} ");
        _logger.Debug("{MethodName} is called {Arguments}", _methodName, btr.ToString());
        var sw = Stopwatch.StartNew();
        try
        {
            var returnValue = __item0.Generate(typeDefinitions);
            sw.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _methodName, returnValue, sw.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception exception)
        {
            // The bare throw after this keeps the original stack trace.
            _logger.Warning("{MethodName} throws {@Exception}", _methodName, exception);
            throw;
        }
    }
}
