/*
 * Wraps another formula value converter and forwards each of its three calls unchanged, adding log
 * entries around the call. Each method follows the same steps. It writes the call's arguments into
 * one text and logs it at debug level. It then times the wrapped call with a stopwatch and logs
 * the result with the elapsed time, or logs a warning if the call throws. The only state is the
 * two readonly fields set once in the constructor, so calls share nothing beyond the wrapped
 * converter and the logger.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.EvaluableFields;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.Utils;

#pragma warning disable IDE0009
#pragma warning disable CS1591
#pragma warning disable CS1573
#pragma warning disable CS1572

/// <summary>
/// Logging decorator for the formula value converter: logs arguments, result and elapsed
/// milliseconds, and rethrows failures unchanged.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentFormulaValueConverter : IConcurrentFormulaValueConverter
{
    /// <summary>
    /// Every call is delegated here, and the decorator's return values and out values come only
    /// from this converter.
    /// </summary>
    private readonly IConcurrentFormulaValueConverter _decorated;
    private readonly ILogger _logger;

    /// <summary>
    /// Both dependencies are checked before either field is assigned, so a null argument throws and
    /// no partly built decorator exists.
    /// </summary>
    internal CallLoggerForConcurrentFormulaValueConverter(
        IConcurrentFormulaValueConverter __value,
        ILogger logger
    )
    {
        Guard.ThrowIf.Argument.IsNull( __value );
        Guard.ThrowIf.Argument.IsNull( logger );
        _logger = logger;
        _decorated = __value;
    }

    public bool TryConvertToFormulaWithDirectDependencies(
        IRepositoryConnectionDataAccess dataAccess,
        ModelId currentModelId,
        IIndirectFormulaValue indirectFormulaValue,
        [MaybeNullWhen(false)] out IFormulaValue formulaValue
    )
    {
        // The name given is the decorated service's method, so log entries group with the real
        // implementation.
        const string methodName =
            "Eldeza.ModelsRepository.Utils.ConcurrentFormulaValueConverter.TryConvertToFormulaWithDirectDependencies";
        // The argument text is built on every call, whatever the logger later does with it.
        var arguments = new StringBuilder();
        // Each part is written as the parameter's full type name, its name, and its ToString text,
        // followed by a trailing space. A null argument interpolates as empty text, so for example
        // "dataAccess = " with nothing after it.
        arguments.Append(
            $"Eldeza.ModelsRepository.Connection.IRepositoryConnectionDataAccess dataAccess = {dataAccess} " );
        arguments.Append( $"Eldeza.ModelsRepository.DataProvider.ModelId currentModelId = {currentModelId} " );
        arguments.Append(
            $"Eldeza.ModelsRepository.DataProvider.EvaluableFields.IIndirectFormulaValue indirectFormulaValue = {indirectFormulaValue} " );
        _logger.Debug( "{MethodName} is called {Arguments}", methodName, arguments.ToString() );
        // The stopwatch starts only after the "is called" entry is written, so the argument
        // logging is not counted in the reported time.
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // The out value is passed straight through from the wrapped converter; only the bool
            // result is logged, not the converted formula.
            var result = _decorated.TryConvertToFormulaWithDirectDependencies(
                dataAccess, currentModelId, indirectFormulaValue, out formulaValue );
            // The stopwatch is stopped before the return entry is written, so the time spent
            // logging the result is excluded.
            stopwatch.Stop();
            _logger.Debug( "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result,
                stopwatch.ElapsedMilliseconds );
            return result;
        }
        catch ( Exception exception )
        {
            // On failure, no elapsed time is logged, only the method name and the exception.
            _logger.Warning( "{MethodName} throws {@Exception}", methodName, exception );
            // Rethrowing after the warning lets callers see the same exception as without the
            // decorator.
            throw;
        }
    }

    /// <summary>
    /// This overload converts a single evaluable value with an expression into its indirect form.
    /// </summary>
    public IIndirectFormulaValue ConvertToIndirect(
        IRepositoryReadAccess readAccess,
        IEvaluableValueWithExpression evaluableValueWithExpression
    )
    {
        // Both ConvertToIndirect overloads log the same method name; the argument text is the only
        // way to tell them apart.
        const string methodName = "Eldeza.ModelsRepository.Utils.ConcurrentFormulaValueConverter.ConvertToIndirect";
        var arguments = new StringBuilder();
        arguments.Append( $"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} " );
        arguments.Append(
            $"Eldeza.ModelsRepository.DataProvider.EvaluableFields.IEvaluableValueWithExpression evaluableValueWithExpression = {evaluableValueWithExpression} " );
        _logger.Debug( "{MethodName} is called {Arguments}", methodName, arguments.ToString() );
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // The result is passed back as received, after being logged through its ToString text
            // in the return entry.
            var result = _decorated.ConvertToIndirect( readAccess, evaluableValueWithExpression );
            stopwatch.Stop();
            _logger.Debug( "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result,
                stopwatch.ElapsedMilliseconds );
            return result;
        }
        catch ( Exception exception )
        {
            _logger.Warning( "{MethodName} throws {@Exception}", methodName, exception );
            throw;
        }
    }

    /// <summary>
    /// This overload converts a whole list of direct instance field ids into indirect ids.
    /// </summary>
    public ConstantList<IndirectInstanceFieldId> ConvertToIndirect(
        IRepositoryReadAccess readAccess,
        ConstantList<InstanceFieldId> dependencies
    )
    {
        const string methodName = "Eldeza.ModelsRepository.Utils.ConcurrentFormulaValueConverter.ConvertToIndirect";
        var arguments = new StringBuilder();
        arguments.Append( $"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} " );
        arguments.Append(
            $"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ModelsRepository.DataProvider.InstanceFieldId> dependencies = {dependencies} " );
        _logger.Debug( "{MethodName} is called {Arguments}", methodName, arguments.ToString() );
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // The returned list is logged through its own ToString, so how much of its content
            // appears depends on that list type.
            var result = _decorated.ConvertToIndirect( readAccess, dependencies );
            stopwatch.Stop();
            // Elapsed time is in whole milliseconds, so very fast calls log as 0.
            _logger.Debug( "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result,
                stopwatch.ElapsedMilliseconds );
            return result;
        }
        catch ( Exception exception )
        {
            _logger.Warning( "{MethodName} throws {@Exception}", methodName, exception );
            throw;
        }
    }
}
