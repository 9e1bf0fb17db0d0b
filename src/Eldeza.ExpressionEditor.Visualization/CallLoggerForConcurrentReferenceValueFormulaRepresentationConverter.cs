/*
 * Wraps another IConcurrentReferenceValueFormulaRepresentationConverter and passes both of its
 * methods through unchanged, logging around each call. Each call first writes a Debug entry with
 * the method name and the arguments as text. It then times the forwarded call with a Stopwatch and
 * writes a second Debug entry with the result and the elapsed milliseconds. If the wrapped call
 * throws, the exception is logged at Warning level and rethrown, so callers see the same outcome
 * as without the wrapper. The logger and the wrapped instance are fixed at construction and shared
 * by both methods.
 */
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ExpressionEditor.Visualization
{
    /// <summary>
    /// Перехватчик-оболочка над <see cref="ConcurrentReferenceValueFormulaRepresentationConverter"/> для логирования вызовов метода и отлавливания исключений
    /// для логирования
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentReferenceValueFormulaRepresentationConverter : IConcurrentReferenceValueFormulaRepresentationConverter
    {

        /// <summary>
        /// Конструктор для перехватчика-оболочки над <see cref="ConcurrentReferenceValueFormulaRepresentationConverter"/> для логирования вызовов метода и
        /// отлавливания исключений
        /// </summary>
        /// <param name="__value">Оборачиваемый экземпляр <see cref="IConcurrentReferenceValueFormulaRepresentationConverter"/></param>
        /// <param name="logger">Объект, поставляющий возможности записи информации в лог</param>
        internal CallLoggerForConcurrentReferenceValueFormulaRepresentationConverter(IConcurrentReferenceValueFormulaRepresentationConverter __value, ILogger logger)
        {
            // Both dependencies are checked before any field is set, so a wrapper never exists
            // with a null target or logger, and the methods need no null checks of their own.
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);

            _logger = logger;
            __item0 = __value;
        }

        /// <summary>
        /// Объект, поставляющий возможности записи информации в лог
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// The wrapped converter that receives each forwarded call; every result and exception
        /// comes from it.
        /// </summary>
        private readonly IConcurrentReferenceValueFormulaRepresentationConverter __item0;
        /// <summary>
        /// Метод для Eldeza.ExpressionEditor.Visualization.ReferenceValueFormula.ReferenceValueFormulaRepresentationConverter:Eldeza.ExpressionEditor.Visualization.IConcurrentReferenceValueFormulaRepresentationConverter.SplitToSubstrings(Eldeza.ModelsRepository.DataProvider.ReferenceValueFormula,Eldeza.FamiliesExplorer.Interfaces.IActualFamilyFacadesData)
        /// с логгированием начала и результата выполнения метода и перехватом непредусмотренных исключений.
        /// </summary>
        /// <param name="formula">Формула значения <see cref="Eldeza.ModelsRepository.DataProvider.ReferenceValueFormula"/></param>
        /// <param name="actualFamilyFacadesData">Объект, предоставляющий данные по актуальному состоянию фасадов семейств <see cref="Eldeza.FamiliesExplorer.Interfaces.IActualFamilyFacadesData"/></param>
        /// <returns>Строки формулы <see cref="System.Collections.Generic.IEnumerable`1"/></returns>
        public System.Collections.Generic.IEnumerable<Eldeza.ExpressionEditor.Visualization.Substring.IReferenceValueFormulaSubstring> SplitToSubstrings(Eldeza.ModelsRepository.DataProvider.ReferenceValueFormula formula, Eldeza.FamiliesExplorer.Interfaces.IActualFamilyFacadesData actualFamilyFacadesData)
        {
            // A fixed name fills the MethodName placeholder in every log entry of this method, so
            // the call, return and throw entries of one call can be matched up.
            const string MethodName = "Eldeza.ExpressionEditor.Visualization.ConcurrentReferenceValueFormulaRepresentationConverter.SplitToSubstrings";
            var argumentsStringBuilder = new StringBuilder();
            // Each argument is turned into text by string interpolation, which uses its ToString;
            // a null argument becomes empty text instead of failing here.
            argumentsStringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.ReferenceValueFormula formula = {formula} ");
            argumentsStringBuilder.Append($"Eldeza.FamiliesExplorer.Interfaces.IActualFamilyFacadesData actualFamilyFacadesData = {actualFamilyFacadesData} ");
            // The message template's named placeholders are filled in order by the arguments after
            // it; this entry is written before the forwarded call, so it appears even when that
            // call throws.
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, argumentsStringBuilder.ToString());

            // Started just before the call, so the elapsed time covers only the wrapped converter
            // and not the argument formatting above.
            var sw = Stopwatch.StartNew();
            try
            {
                // If the returned sequence defers its work until it is enumerated, that work runs
                // after this method returns and is neither timed nor covered by the catch below.
                var result = __item0.SplitToSubstrings(formula, actualFamilyFacadesData);
                sw.Stop();
                // Logged only on success: a call that takes 12 ms writes one entry with
                // ElapsedTime 12, while a throwing call logs no elapsed time at all.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, sw.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                // Any exception type is caught here only so it can be logged; this path logs at
                // Warning, while normal calls log at Debug.
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
                // A bare throw rethrows the same exception object with its original stack trace,
                // so the caller gets exactly what the wrapped converter threw.
                throw;
            }
        }
        /// <summary>
        /// Метод для Eldeza.ExpressionEditor.Visualization.ReferenceValueFormula.ReferenceValueFormulaRepresentationConverter:Eldeza.ExpressionEditor.Visualization.IConcurrentReferenceValueFormulaRepresentationConverter.BuildFormula(Prisarix.Collections.WriteProtected.Constant.List.ConstantList`1)
        /// с логгированием начала и результата выполнения метода и перехватом непредусмотренных исключений.
        /// </summary>
        /// <param name="formulaSubstrings">Строки формулы <see cref="Prisarix.Collections.WriteProtected.Constant.List.ConstantList`1"/></param>
        /// <returns>Формула значения <see cref="Eldeza.ModelsRepository.DataProvider.ReferenceValueFormula"/></returns>
        public Eldeza.ModelsRepository.DataProvider.ReferenceValueFormula BuildFormula(Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ExpressionEditor.Visualization.Substring.IReferenceValueFormulaSubstring> formulaSubstrings)
        {
            // Follows the same pattern as SplitToSubstrings: one call entry, then either one timed
            // return entry or one warning and a rethrow.
            const string MethodName = "Eldeza.ExpressionEditor.Visualization.ConcurrentReferenceValueFormulaRepresentationConverter.BuildFormula";
            var argumentsStringBuilder = new StringBuilder();
            argumentsStringBuilder.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ExpressionEditor.Visualization.Substring.IReferenceValueFormulaSubstring> formulaSubstrings = {formulaSubstrings} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, argumentsStringBuilder.ToString());

            var sw = Stopwatch.StartNew();
            try
            {
                // The formula is returned exactly as the wrapped converter gave it; this method
                // only reads it for the log.
                var result = __item0.BuildFormula(formulaSubstrings);
                sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, sw.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
                throw;
            }
        }
    }
}
