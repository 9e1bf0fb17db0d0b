/*
 * Wraps another IConcurrentIndirectFormulaRepresentationConverter and adds call logging around
 * each of its two methods. Each method logs its name and arguments at debug level and times the
 * single forwarded call with a stopwatch. It then logs the result with the elapsed milliseconds
 * and returns that result unchanged. If the wrapped call throws, it logs the exception at warning
 * level and rethrows it. Both methods share the wrapped instance and logger fixed in the
 * constructor, so no call order is required.
 */
using System.Text;
using Eldeza.Editor.Basic.Events;
using Eldeza.FamiliesExplorer.Interfaces;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Prisarix.Common.Guard;

namespace Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing
{
    [System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
    internal sealed class CallLoggerForConcurrentIndirectFormulaRepresentationConverter : global::Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.IConcurrentIndirectFormulaRepresentationConverter
    {
        /// <summary>
        /// The converter that receives every call with the same arguments. It is set once in the
        /// constructor and never replaced.
        /// </summary>
        private readonly global::Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.IConcurrentIndirectFormulaRepresentationConverter __item0;
        private readonly Prisarix.Common.Logging.ILogger _logger;
        internal CallLoggerForConcurrentIndirectFormulaRepresentationConverter(global::Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.IConcurrentIndirectFormulaRepresentationConverter __value, Prisarix.Common.Logging.ILogger logger)
        {
            // Both arguments pass through the guard before either field is assigned.
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull<global::Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.IConcurrentIndirectFormulaRepresentationConverter>(__value, "__value");
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull<Prisarix.Common.Logging.ILogger>(logger, "logger");
            this._logger = logger;
            __item0 = __value;
        }
        public System.Collections.Generic.IEnumerable<global::Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.IIndirectFormulaSubstring> SplitToSubstrings(global::Eldeza.Editor.Basic.Events.IndirectFormulaEvaluationDependencies formulaEvaluationDependencies, global::Eldeza.FamiliesExplorer.Interfaces.IActualFamilyFacadesData actualFamilyFacadesData)
        {
            // The logged name is a fixed string naming the wrapped implementation's method rather
            // than this proxy, so log entries read as if that implementation wrote them.
            string methodName = "Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.ConcurrentIndirectFormulaRepresentationConverter.SplitToSubstrings";
            StringBuilder argumentsStringBuilder = new System.Text.StringBuilder();
            // Interpolation renders each argument through its ToString and writes a null argument
            // as empty text, so a null value logs as "formulaEvaluationDependencies =  ".
            argumentsStringBuilder.Append($"Eldeza.Editor.Basic.Events.IndirectFormulaEvaluationDependencies formulaEvaluationDependencies = {formulaEvaluationDependencies} ");
            argumentsStringBuilder.Append($"Eldeza.FamiliesExplorer.Interfaces.IActualFamilyFacadesData actualFamilyFacadesData = {actualFamilyFacadesData} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());
            // The stopwatch starts after the entry log and stops right after the inner call, so
            // the logged time covers only the wrapped converter's work. If the returned sequence
            // is evaluated lazily, that time covers creating it, not enumerating it.
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                System.Collections.Generic.IEnumerable<global::Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.IIndirectFormulaSubstring> ____returnValue = __item0.SplitToSubstrings(formulaEvaluationDependencies, actualFamilyFacadesData);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, ____returnValue, stopwatch.ElapsedMilliseconds);
                return ____returnValue;
            }
            catch (System.Exception exception)
            {
                // On failure no elapsed time is logged. The bare throw rethrows the same exception
                // with its original stack trace, so callers see what they would see without the
                // proxy.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Follows the same steps as SplitToSubstrings: log the argument, time one forwarded call,
        /// then log the result and time, or log and rethrow.
        /// </summary>
        public global::Eldeza.Editor.Basic.Events.IndirectFormulaEvaluationDependencies BuildFormula(global::Prisarix.Collections.WriteProtected.Constant.List.ConstantList<global::Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.IIndirectFormulaSubstring> formulaSubstrings)
        {
            string methodName = "Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.ConcurrentIndirectFormulaRepresentationConverter.BuildFormula";
            StringBuilder argumentsStringBuilder = new System.Text.StringBuilder();
            argumentsStringBuilder.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.IIndirectFormulaSubstring> formulaSubstrings = {formulaSubstrings} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                global::Eldeza.Editor.Basic.Events.IndirectFormulaEvaluationDependencies ____returnValue = __item0.BuildFormula(formulaSubstrings);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, ____returnValue, stopwatch.ElapsedMilliseconds);
                return ____returnValue;
            }
            catch (System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}
