/*
 * Decorates a wrapped IValueObjectComparator with call logging, forwarding each member and
 * returning its result untouched. Every member follows the same path: debug log of the call and
 * its arguments, a Stopwatch around the inner call, a debug log of the result and whole
 * milliseconds, or a warning log and rethrow if the inner call throws. State is limited to two
 * readonly fields assigned in the constructor. All log labels name InstanceIdCollectionComparator
 * regardless of the wrapped instance.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common;
using Prisarix.Common.Extensions;
using Prisarix.Common.Logging;

namespace Eldeza.ValueObjectsComparison.Comparators;
    
[DebuggerStepThrough]
[InterceptorProxyClassAttribute]
sealed class CallLoggerForInstanceIdCollectionComparator : IValueObjectComparator
{
    /// <summary>
    /// Assigned once in the constructor and never null after it; every member delegates here.
    /// </summary>
    private readonly IValueObjectComparator _inner;
    private readonly ILogger _logger;

    /// <summary>
    /// Rejects a null comparator or logger before storing either; internal, so construction happens
    /// only inside this assembly.
    /// </summary>
    internal CallLoggerForInstanceIdCollectionComparator(IValueObjectComparator __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, "__value");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");
        _logger = logger;
        _inner = __value;
    }

    public bool IsConditionTrue(ComparisonOperator comparisonOperator, object leftOperand, object rightOperand)
    {
        string methodName = "Eldeza.ValueObjectsComparison.Comparators.InstanceIdCollectionComparator.IsConditionTrue";
        StringBuilder arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} ");
        // A collection operand is written with its own ToString, which for many collection types
        // gives the type name rather than its elements.
        arguments.Append($"object leftOperand = {leftOperand} ");
        arguments.Append($"object rightOperand = {rightOperand} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            bool result = _inner.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
            stopwatch.Stop();
            // Example: an inner call taking 2.9 ms logs an ElapsedTime of 2, since
            // ElapsedMilliseconds drops the fraction.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            // The timer is left running here and no duration is logged; the rethrow keeps the
            // original exception and stack trace for the caller.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public Type SupportedType
    {
        get
        {
            string methodName = "Eldeza.ValueObjectsComparison.Comparators.InstanceIdCollectionComparator.get_SupportedType";
            StringBuilder arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                Type result = _inner.SupportedType;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }

    public ConstantList<ComparisonOperator> SupportedOperators
    {
        get
        {
            string methodName = "Eldeza.ValueObjectsComparison.Comparators.InstanceIdCollectionComparator.get_SupportedOperators";
            StringBuilder arguments = new StringBuilder();
            // With no arguments, the entry line still uses the shared template and shows an empty
            // Arguments value.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                ConstantList<ComparisonOperator> result = _inner.SupportedOperators;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}
