/*
 * Forwards every IValueObjectComparator member to a wrapped comparator, adding logging and timing
 * on each call. A call logs its arguments at debug level, runs the inner member under a Stopwatch,
 * logs the return value with elapsed milliseconds, and on any exception logs a warning before
 * rethrowing it unchanged. Only the two readonly fields set in the constructor are shared, and no
 * call order is required. The logged method names are fixed strings for GuidComparator.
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
sealed class CallLoggerForGuidComparator : IValueObjectComparator
{
    /// <summary>
    /// Receives every forwarded call; results and exceptions from it pass back to the caller
    /// unchanged.
    /// </summary>
    private readonly IValueObjectComparator _inner;
    private readonly ILogger _logger;

    /// <summary>
    /// Null checks on both arguments run first; the parameter names passed as strings must match
    /// the real names for the guard's message.
    /// </summary>
    internal CallLoggerForGuidComparator(IValueObjectComparator __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, "__value");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");
        _logger = logger;
        _inner = __value;
    }

    public bool IsConditionTrue(ComparisonOperator comparisonOperator, object leftOperand, object rightOperand)
    {
        // Hard-coded rather than taken from the inner instance, so the label stays the same if
        // another comparator is wrapped.
        string methodName = "Eldeza.ValueObjectsComparison.Comparators.GuidComparator.IsConditionTrue";
        StringBuilder arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} ");
        arguments.Append($"object leftOperand = {leftOperand} ");
        arguments.Append($"object rightOperand = {rightOperand} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        // Created after the entry log so logging cost is not counted; stopped before the exit log
        // so that log's cost is not counted either.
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
            // The @ in the message template asks for the exception to be captured as a structured
            // value; throw without an operand preserves the stack trace.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public Type SupportedType
    {
        get
        {
            string methodName = "Eldeza.ValueObjectsComparison.Comparators.GuidComparator.get_SupportedType";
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
            // The get_ prefix is the CLR's name for a property getter, so this label matches the
            // accessor method's name.
            string methodName = "Eldeza.ValueObjectsComparison.Comparators.GuidComparator.get_SupportedOperators";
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
