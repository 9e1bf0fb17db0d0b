/*
 * Wraps another IValueObjectComparator and forwards each member to it, adding debug logging around
 * the call. Each member labels itself with the matching
 * VolumetricFlowPressurePairCollectionComparator member, logs the entry with any argument values,
 * times the forwarded call with a Stopwatch, then logs the result and elapsed milliseconds and
 * returns the result unchanged. If the wrapped call throws, a warning with the exception is logged
 * and the same exception is rethrown.
 */
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Text;
using ComparisonOperator = Eldeza.ModelsRepository.DataProvider.ComparisonOperator;

namespace Eldeza.ValueObjectsComparison.Comparators;

/// <summary>
/// DebuggerStepThrough lets the debugger step over these members into the wrapped comparator.
/// </summary>
[DebuggerStepThrough()]
[InterceptorProxyClass()]
internal sealed class CallLoggerForVolumetricFlowPressurePairCollectionComparator : IValueObjectComparator
{
    private readonly IValueObjectComparator __item0;
    private readonly ILogger _logger;
    internal CallLoggerForVolumetricFlowPressurePairCollectionComparator(IValueObjectComparator __value, ILogger logger)
    {
        // Both dependencies are checked before either field is set.
        Guard.ThrowIf.Argument.IsNull(__value, "__value");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");
        _logger = logger;
        __item0 = __value;
    }
    public bool IsConditionTrue(ComparisonOperator comparisonOperator, object leftOperand, object rightOperand)
    {
        // The label names VolumetricFlowPressurePairCollectionComparator rather than this class,
        // so log entries read as calls on the wrapped comparator.
        string __signature = "Eldeza.ValueObjectsComparison.Comparators.VolumetricFlowPressurePairCollectionComparator.IsConditionTrue";
        StringBuilder __arguments = new();
        // Each argument is logged as type, name and value with a trailing space; a null operand
        // interpolates to empty text, and a collection operand shows whatever its ToString
        // returns.
        __arguments.Append($"Eldeza.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} ");
        __arguments.Append($"object leftOperand = {leftOperand} ");
        __arguments.Append($"object rightOperand = {rightOperand} ");
        _logger.Debug("{MethodName} is called {Arguments}", __signature, __arguments.ToString());
        // Started after the entry log, so logging time is not counted.
        Stopwatch __stopwatch = Stopwatch.StartNew();
        try
        {
            bool __return = __item0.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
            __stopwatch.Stop();
            // ElapsedMilliseconds is whole milliseconds, so a call under one millisecond logs 0.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __signature, __return, __stopwatch.ElapsedMilliseconds);
            return __return;
        }
        catch (Exception __exception)
        {
            // The stopwatch is not read here, so the warning carries no elapsed time.
            _logger.Warning("{MethodName} throws {@Exception}", __signature, __exception);
            // A bare throw rethrows the caught exception with its original stack trace.
            throw;
        }
    }
    public Type SupportedType 
    { 
        get
    {
        string __signature = "Eldeza.ValueObjectsComparison.Comparators.VolumetricFlowPressurePairCollectionComparator.get_SupportedType";
        // A getter has no arguments, so the entry log's Arguments value is empty text.
        StringBuilder __arguments = new();
        _logger.Debug("{MethodName} is called {Arguments}", __signature, __arguments.ToString());
        Stopwatch __stopwatch = Stopwatch.StartNew();
        try
        {
            Type __return = __item0.SupportedType;
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __signature, __return, __stopwatch.ElapsedMilliseconds);
            return __return;
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __signature, __exception);
            throw;
        }
    }

    }
    public Prisarix.Collections.WriteProtected.Constant.List.ConstantList<ComparisonOperator> SupportedOperators 
    { 
        get
    {
        string __signature = "Eldeza.ValueObjectsComparison.Comparators.VolumetricFlowPressurePairCollectionComparator.get_SupportedOperators";
        StringBuilder __arguments = new();
        _logger.Debug("{MethodName} is called {Arguments}", __signature, __arguments.ToString());
        Stopwatch __stopwatch = Stopwatch.StartNew();
        try
        {
            Prisarix.Collections.WriteProtected.Constant.List.ConstantList<ComparisonOperator> __return = __item0.SupportedOperators;
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __signature, __return, __stopwatch.ElapsedMilliseconds);
            return __return;
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __signature, __exception);
            throw;
        }
    }

    }
}
