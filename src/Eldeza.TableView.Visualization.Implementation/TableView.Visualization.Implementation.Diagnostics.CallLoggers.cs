/*
 * Wraps five table-view services in logging proxies that pass each call unchanged to a wrapped
 * instance and return its result. Every forwarded method builds a text of its arguments, writes a
 * Debug entry, times the inner call with a Stopwatch, and then writes a Debug entry with the
 * return value and the elapsed milliseconds. On any exception it writes a Warning and rethrows, so
 * callers get the same exception the inner call raised. Constructors check both the wrapped object
 * and the logger for null. No state is shared between the proxies; each holds only its wrapped
 * object and its logger.
 */
using System;
using System.Collections.Generic;
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView;
using Eldeza.TableView.Visualization.TreeItems;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Text;
using Guard;

namespace Eldeza.TableView.Visualization.Implementation
{
    /// <summary>
    /// Logging proxy for a substring creator; both Create and CreateWithError pass the condition
    /// straight to the wrapped creator.
    /// </summary>
    [InterceptorProxyClass()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    internal sealed class CallLoggerForTableViewPropertyFilterConditionSubstringCreator : Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstringCreator<NamedPropertyFilterConditionId, TableViewPropertyFilterConditionSubstring>
    {
        /// <summary>
        /// The wrapped creator that receives every call; it is assigned once in the constructor and
        /// never replaced.
        /// </summary>
        private readonly Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstringCreator<NamedPropertyFilterConditionId, TableViewPropertyFilterConditionSubstring> __item0;
        private readonly ILogger _logger;

        /// <summary>
        /// The null checks run before either field is assigned, so a proxy is built only when both
        /// the wrapped creator and the logger are supplied.
        /// </summary>
        internal CallLoggerForTableViewPropertyFilterConditionSubstringCreator(Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstringCreator<NamedPropertyFilterConditionId, TableViewPropertyFilterConditionSubstring> __value, ILogger logger)
        {
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        public TableViewPropertyFilterConditionSubstring Create(NamedPropertyFilterConditionId condition)
        {
            // This text fills the MethodName property of every entry below, and it names the
            // wrapped implementation rather than this proxy class.
            var __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewPropertyFilterConditionSubstringCreator.Create";
            var __sb = new StringBuilder();
            // The argument text comes from interpolation, which calls ToString on the condition;
            // it is built before the logger is called, so this formatting runs on every call
            // whatever level the logger writes.
            __sb.Append($"Eldeza.TableView.Visualization.Implementation.NamedPropertyFilterConditionId condition = {condition} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            // The Stopwatch starts after the "is called" entry, so the measured time does not
            // include that first log write.
            Stopwatch __sw = Stopwatch.StartNew();
            try
            {
                var __result =__item0.Create(condition);
                // The Stopwatch is stopped before the result entry is written, so the cost of
                // logging is kept out of the reported time.
                __sw.Stop();
                // ElapsedMilliseconds is a whole number of milliseconds that drops any fraction,
                // so a call lasting 0.7 ms is reported as 0 ms.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
                return __result ;
            }
            catch (Exception __ex)
            {
                // The failure entry carries no elapsed time. The @ in the template is
                // message-template syntax that asks for the exception to be captured as a
                // structured value.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                // A bare throw rethrows the caught exception with its original stack trace, so the
                // proxy does not change what callers catch.
                throw;
            }
        }

        /// <summary>
        /// Follows the same log, time and rethrow sequence as Create, but calls CreateWithError on
        /// the wrapped creator.
        /// </summary>
        public TableViewPropertyFilterConditionSubstring CreateWithError(NamedPropertyFilterConditionId condition)
        {
            var __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewPropertyFilterConditionSubstringCreator.CreateWithError";
            var __sb = new StringBuilder();
            __sb.Append($"Eldeza.TableView.Visualization.Implementation.NamedPropertyFilterConditionId condition = {condition} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            Stopwatch __sw = Stopwatch.StartNew();
            try
            {
                var __result =__item0.CreateWithError(condition);
                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
                return __result ;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }
    }


    /// <summary>
    /// Logging proxy for a splitter object that implements two interfaces; only
    /// ExpressionToSubstrings is forwarded.
    /// </summary>
    [InterceptorProxyClass()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    internal sealed class CallLoggerForTableViewPropertyFilterSubstringSplitter : ITableViewPropertyFilterSubstringSplitter, Eldeza.ExpressionEditor.Visualization.Substring.IExpressionToSubstringSplitter<Eldeza.ModelsRepository.DataProvider.IFilterExpression<Eldeza.TableView.TableViewPropertyFilterCondition>, Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstring<Eldeza.ExpressionEditor.Visualization.PropertyFilterExpressionReferenceBuilder<Eldeza.ModelsRepository.DataProvider.FamilyId>>>
    {
        /// <summary>
        /// The wrapped object, viewed as the generic expression-to-substring splitter;
        /// ExpressionToSubstrings is called through this field.
        /// </summary>
        private readonly Eldeza.ExpressionEditor.Visualization.Substring.IExpressionToSubstringSplitter<Eldeza.ModelsRepository.DataProvider.IFilterExpression<Eldeza.TableView.TableViewPropertyFilterCondition>, Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstring<Eldeza.ExpressionEditor.Visualization.PropertyFilterExpressionReferenceBuilder<Eldeza.ModelsRepository.DataProvider.FamilyId>>> __item0;
        private readonly ITableViewPropertyFilterSubstringSplitter __item1;
        private readonly ILogger _logger;

        /// <summary>
        /// The wrapped object arrives untyped and is cast to both splitter interfaces. An object
        /// that lacks either interface makes the explicit cast throw InvalidCastException here, at
        /// construction rather than at the first call.
        /// </summary>
        internal CallLoggerForTableViewPropertyFilterSubstringSplitter(object __value, ILogger logger)
        {
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = (Eldeza.ExpressionEditor.Visualization.Substring.IExpressionToSubstringSplitter<Eldeza.ModelsRepository.DataProvider.IFilterExpression<Eldeza.TableView.TableViewPropertyFilterCondition>, Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstring<Eldeza.ExpressionEditor.Visualization.PropertyFilterExpressionReferenceBuilder<Eldeza.ModelsRepository.DataProvider.FamilyId>>>)__value;
            __item1 = (ITableViewPropertyFilterSubstringSplitter)__value;
        }

        public IEnumerable<Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstring<PropertyFilterExpressionReferenceBuilder<Eldeza.ModelsRepository.DataProvider.FamilyId>>> ExpressionToSubstrings(Eldeza.ModelsRepository.DataProvider.IFilterExpression<Eldeza.TableView.TableViewPropertyFilterCondition> expression)
        {
            var __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewPropertyFilterSubstringSplitter.ExpressionToSubstrings";
            var __sb = new StringBuilder();
            // The argument text relies on the expression's ToString, so the log shows whatever
            // that method returns.
            __sb.Append($"Eldeza.ModelsRepository.DataProvider.IFilterExpression<Eldeza.TableView.TableViewPropertyFilterCondition> expression = {expression} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            Stopwatch __sw = Stopwatch.StartNew();
            try
            {
                // The result is an IEnumerable. If the inner method returns a lazily evaluated
                // sequence, the logged time covers only getting the sequence, not enumerating it,
                // and exceptions raised during later enumeration are not logged here.
                var __result =__item0.ExpressionToSubstrings(expression);
                __sw.Stop();
                // The return value is passed to the logger as a sequence object; how it is
                // rendered depends on the logger.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
                return __result ;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }
    }


    /// <summary>
    /// Logging proxy for a property filter translator; Translate passes the initial expression to
    /// the wrapped translator.
    /// </summary>
    [InterceptorProxyClass()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    internal sealed class CallLoggerForTableViewPropertyFilterTranslator : Eldeza.ExpressionEditor.Visualization.IPropertyFilterTranslator<Eldeza.TableView.TableViewPropertyFilterExpression>
    {
        /// <summary>
        /// The wrapped translator that receives every Translate call; it is fixed at construction.
        /// </summary>
        private readonly Eldeza.ExpressionEditor.Visualization.IPropertyFilterTranslator<Eldeza.TableView.TableViewPropertyFilterExpression> __item0;
        private readonly ILogger _logger;

        internal CallLoggerForTableViewPropertyFilterTranslator(Eldeza.ExpressionEditor.Visualization.IPropertyFilterTranslator<Eldeza.TableView.TableViewPropertyFilterExpression> __value, ILogger logger)
        {
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        /// <summary>
        /// The translated filter the wrapped translator returns is handed back to the caller as it
        /// is, after it has been logged.
        /// </summary>
        public Eldeza.ExpressionEditor.Visualization.ITranslatedPropertyFilter<Eldeza.TableView.TableViewPropertyFilterExpression> Translate(Eldeza.TableView.TableViewPropertyFilterExpression initialExpression)
        {
            var __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewPropertyFilterTranslator.Translate";
            var __sb = new StringBuilder();
            __sb.Append($"Eldeza.TableView.TableViewPropertyFilterExpression initialExpression = {initialExpression} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            Stopwatch __sw = Stopwatch.StartNew();
            try
            {
                // The inner call gets exactly the argument the caller passed; the proxy neither
                // checks nor alters it.
                var __result =__item0.Translate(initialExpression);
                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
                return __result ;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }
    }


    /// <summary>
    /// Logging proxy for a WPF value converter that also implements a reflection-mask converter
    /// interface; both conversion directions are forwarded.
    /// </summary>
    [InterceptorProxyClass()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    internal sealed class CallLoggerForTableViewReflectionMaskConverter : Eldeza.CommonValueObjects.Editors.ITableViewReflectionMaskConverter, System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// The wrapped object, viewed as the reflection-mask converter.
        /// </summary>
        private readonly Eldeza.CommonValueObjects.Editors.ITableViewReflectionMaskConverter __item0;
        /// <summary>
        /// The same object viewed as an IValueConverter; Convert and ConvertBack are called through
        /// this field.
        /// </summary>
        private readonly System.Windows.Data.IValueConverter __item1;
        private readonly ILogger _logger;

        /// <summary>
        /// Like the splitter proxy, this takes an untyped object and casts it to both interfaces,
        /// so construction fails with InvalidCastException unless the object implements both.
        /// </summary>
        internal CallLoggerForTableViewReflectionMaskConverter(object __value, ILogger logger)
        {
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = (Eldeza.CommonValueObjects.Editors.ITableViewReflectionMaskConverter)__value;
            __item1 = (System.Windows.Data.IValueConverter)__value;
        }

        /// <summary>
        /// All four binding arguments, including the target type and culture, are appended to the
        /// argument text. A null value or parameter is interpolated as an empty string.
        /// </summary>
        public object Convert(object? value, Type targetType, object? parameter, System.Globalization.CultureInfo culture)
        {
            var __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewReflectionMaskConverter.Convert";
            var __sb = new StringBuilder();
            __sb.Append($"object value = {value} ");
            __sb.Append($"System.Type targetType = {targetType} ");
            __sb.Append($"object parameter = {parameter} ");
            __sb.Append($"System.Globalization.CultureInfo culture = {culture} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            Stopwatch __sw = Stopwatch.StartNew();
            try
            {
                // The converter's result, including null or any special value it returns, is
                // logged and returned without change.
                var __result =__item1.Convert(value, targetType, parameter, culture);
                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
                return __result ;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }

        /// <summary>
        /// ConvertBack mirrors Convert: the same four arguments are logged and the call goes
        /// through the IValueConverter view of the wrapped object.
        /// </summary>
        public object? ConvertBack(object? value, Type targetType, object? parameter, System.Globalization.CultureInfo culture)
        {
            var __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewReflectionMaskConverter.ConvertBack";
            var __sb = new StringBuilder();
            __sb.Append($"object value = {value} ");
            __sb.Append($"System.Type targetType = {targetType} ");
            __sb.Append($"object parameter = {parameter} ");
            __sb.Append($"System.Globalization.CultureInfo culture = {culture} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            Stopwatch __sw = Stopwatch.StartNew();
            try
            {
                // The result of the reverse conversion is returned to the binding exactly as the
                // wrapped converter produced it.
                var __result =__item1.ConvertBack(value, targetType, parameter, culture);
                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
                return __result ;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }
    }


    /// <summary>
    /// Logging proxy for a reflection mask provider; TryProvide passes the owner window, initial
    /// mask and selected tree item to the wrapped provider.
    /// </summary>
    [InterceptorProxyClass()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    internal sealed class CallLoggerForTableViewReflectionMaskProvider : ITableViewReflectionMaskProvider
    {
        /// <summary>
        /// The wrapped provider that receives every TryProvide call; it is fixed at construction.
        /// </summary>
        private readonly ITableViewReflectionMaskProvider __item0;
        private readonly ILogger _logger;

        internal CallLoggerForTableViewReflectionMaskProvider(ITableViewReflectionMaskProvider __value, ILogger logger)
        {
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        /// <summary>
        /// Only the bool result is logged. The out mask is filled by the inner call and passed
        /// straight back to the caller without being written to the log.
        /// </summary>
        public bool TryProvide(System.Windows.Window ownerWindow, TableViewReflectionMask initialMask, ITableViewTreeItem selectedTreeItem, out ReflectionMaskOfTreeItem maskOfTreeItem)
        {
            var __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewReflectionMaskProvider.TryProvide";
            var __sb = new StringBuilder();
            __sb.Append($"System.Windows.Window? ownerWindow = {ownerWindow} ");
            __sb.Append($"Eldeza.TableView.TableViewReflectionMask initialMask = {initialMask} ");
            __sb.Append($"Eldeza.TableView.Visualization.TreeItems.ITableViewTreeItem selectedTreeItem = {selectedTreeItem} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            Stopwatch __sw = Stopwatch.StartNew();
            try
            {
                // The out argument is handed straight through, so when the inner call returns, the
                // caller's maskOfTreeItem holds whatever the wrapped provider assigned. If the
                // inner call throws, the exception is rethrown below.
                var __result =__item0.TryProvide(ownerWindow, initialMask, selectedTreeItem, out maskOfTreeItem);
                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
                return __result ;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }
    }
}
