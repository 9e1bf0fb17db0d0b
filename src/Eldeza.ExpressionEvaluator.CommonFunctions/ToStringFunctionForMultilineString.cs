using Eldeza.CommonValueObjects;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;

using Prisarix.Common.Guards;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// Функция преобразования многострочной строки в строку.
    /// </summary>
    [CustomFunction]
    [DoNotGenerateOverloadForCollectionsAttribute]
    public sealed class ToStringFunctionForMultilineString : ICustomFunction<MultilineString, string>
    {
        /// <inheritdoc />
        public string Name => "ToString";

        /// <inheritdoc />
        public string Description => Strings.MultilineStringToStringFunction;

        /// <summary>
        /// Возвращает строковое представление многострочной строки.
        /// </summary>
        /// <param name="evaluationContext">Контекст вычисления выражения.</param>
        /// <param name="value">Многострочная строка.</param>
        public string Evaluate(ExpressionEvaluationContext evaluationContext, MultilineString value)
        {
            // The null guard comes first, because ToSingleLineString is called on the instance.
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            // This flattens the text into one line. The class attribute stops overloads for
            // collections from being generated for this function.
            return value.ToSingleLineString();
        }
    }
}
