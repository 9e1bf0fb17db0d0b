/*
 * Wraps another IValueObjectComparator and passes each of its three members straight through,
 * logging around every call. Each member logs a debug entry, times the inner call with a
 * Stopwatch, then logs the result and elapsed whole milliseconds, or logs a warning and rethrows
 * on an exception. The two readonly fields, set once in the constructor, are the only state. Log
 * lines always carry a fixed label naming GraphicSymbolPathComparator, whatever instance was
 * passed in.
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
    
/// <summary>
/// DebuggerStepThrough makes the debugger step over these forwarding members instead of stopping
/// inside them.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClassAttribute]
sealed class CallLoggerForGraphicSymbolPathComparator : IValueObjectComparator
{
    private readonly IValueObjectComparator _inner;
    private readonly ILogger _logger;

    /// <summary>
    /// Both arguments go through the null guard before either field is assigned; the constructor is
    /// internal, so only this assembly can build the wrapper.
    /// </summary>
    internal CallLoggerForGraphicSymbolPathComparator(IValueObjectComparator __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, "__value");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");
        _logger = logger;
        _inner = __value;
    }

    public bool IsConditionTrue(ComparisonOperator comparisonOperator, object leftOperand, object rightOperand)
    {
        string methodName = "Eldeza.ValueObjectsComparison.Comparators.GraphicSymbolPathComparator.IsConditionTrue";
        StringBuilder arguments = new StringBuilder();
        // Interpolation renders each operand with ToString, and a null operand becomes empty text;
        // the string is built even when debug output is off.
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} ");
        arguments.Append($"object leftOperand = {leftOperand} ");
        arguments.Append($"object rightOperand = {rightOperand} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        // Started after the entry log, so only the inner call is timed; ElapsedMilliseconds
        // truncates, so a 0.7 ms comparison logs as 0.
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
            // No elapsed time is logged on failure; the bare throw keeps the exception's original
            // stack trace.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public Type SupportedType
    {
        get
        {
            string methodName = "Eldeza.ValueObjectsComparison.Comparators.GraphicSymbolPathComparator.get_SupportedType";
            // Left empty so the getter reuses the entry template, which then logs an empty
            // Arguments value.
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
            string methodName = "Eldeza.ValueObjectsComparison.Comparators.GraphicSymbolPathComparator.get_SupportedOperators";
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
