/*
 * Adds debug logging and timing around a wrapped IValueObjectComparator, returning exactly what
 * the inner comparator returns. For each member it logs the call with its arguments, starts a
 * Stopwatch, forwards the call, then logs the result and elapsed milliseconds; if the inner member
 * throws, it logs a warning and rethrows the same exception. The only state is the pair of
 * readonly fields fixed in the constructor. Log labels are fixed strings naming IntComparator.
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
sealed class CallLoggerForIntComparator : IValueObjectComparator
{
    /// <summary>
    /// The wrapped comparator; this class adds no comparison logic of its own.
    /// </summary>
    private readonly IValueObjectComparator _inner;
    private readonly ILogger _logger;

    /// <summary>
    /// Throws through the guard on null input before any field is set; internal visibility limits
    /// creation to this assembly.
    /// </summary>
    internal CallLoggerForIntComparator(IValueObjectComparator __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, "__value");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");
        _logger = logger;
        _inner = __value;
    }

    public bool IsConditionTrue(ComparisonOperator comparisonOperator, object leftOperand, object rightOperand)
    {
        string methodName = "Eldeza.ValueObjectsComparison.Comparators.IntComparator.IsConditionTrue";
        StringBuilder arguments = new StringBuilder();
        // The ComparisonOperator is rendered through its ToString, giving its enum member name, or
        // the number for an undefined value.
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} ");
        arguments.Append($"object leftOperand = {leftOperand} ");
        arguments.Append($"object rightOperand = {rightOperand} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        // ElapsedMilliseconds is a whole number, so an integer comparison finishing in under 1 ms
        // is logged as 0.
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            bool result = _inner.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // A bare throw, unlike throw exception, keeps the original stack trace for callers.
            throw;
        }
    }

    public Type SupportedType
    {
        get
        {
            string methodName = "Eldeza.ValueObjectsComparison.Comparators.IntComparator.get_SupportedType";
            StringBuilder arguments = new StringBuilder();
            // An empty builder is logged so the getter shares the entry template with
            // IsConditionTrue.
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
            string methodName = "Eldeza.ValueObjectsComparison.Comparators.IntComparator.get_SupportedOperators";
            StringBuilder arguments = new StringBuilder();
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
