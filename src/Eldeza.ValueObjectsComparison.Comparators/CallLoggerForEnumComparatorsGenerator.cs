/*
 * Logs every call to a wrapped IValueObjectsComparatorsGenerator's Generate and forwards the type
 * definitions to it. The entry goes to Debug with the argument text. The returned comparator list
 * and whole elapsed milliseconds go to Debug, while a thrown exception goes to Warning and is
 * rethrown.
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
internal sealed class CallLoggerForEnumComparatorsGenerator : IValueObjectsComparatorsGenerator
{
    /// <summary>
    /// Receives every Generate call; set once in the constructor.
    /// </summary>
    private readonly IValueObjectsComparatorsGenerator __item0;

    private readonly ILogger _logger;

    internal CallLoggerForEnumComparatorsGenerator(IValueObjectsComparatorsGenerator __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    public ConstantList<IValueObjectComparator> Generate(IReadOnlyList<ITypeDefinition> typeDefinitions)
    {
        var _methodName = "Eldeza.ValueObjectsComparison.Comparators.EnumComparatorsGenerator.Generate";
        var btr = new StringBuilder();
        // A null list interpolates as empty text rather than failing here.
        btr.Append($"System.Collections.Generic.IReadOnlyList<Eldeza.ModelsRepository.DataProvider.ITypeDefinition> typeDefinitions = {typeDefinitions} ");
        _logger.Debug("{MethodName} is called {Arguments}", _methodName, btr.ToString());
        // Times only the forwarded Generate call, not the entry log.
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
            // No duration is logged when Generate throws; the exception is rethrown as is.
            _logger.Warning("{MethodName} throws {@Exception}", _methodName, exception);
            throw;
        }
    }
}
