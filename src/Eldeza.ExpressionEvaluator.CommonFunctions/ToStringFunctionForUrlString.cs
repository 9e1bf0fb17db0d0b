using Eldeza.CommonValueObjects;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;

using Prisarix.Common.Guards;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// Функция преобразования web-ссылки в строку.
    /// </summary>
    [CustomFunction]
    public sealed class ToStringFunctionForUrlString : ICustomFunction<UrlString, string>
    {
        /// <inheritdoc />
        public string Name => "ToString";

        /// <inheritdoc />
        public string Description => Strings.ToStringDescription;

        /// <summary>
        /// Возвращает строковое представление web-ссылки.
        /// </summary>
        /// <param name="evaluationContext">Контекст вычисления выражения.</param>
        /// <param name="value">Web-ссылка.</param>
        public string Evaluate(ExpressionEvaluationContext evaluationContext, UrlString value)
        {
            // A null link fails here with an argument error and does not fail later when Url is
            // read.
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            // The stored Url text is returned unchanged, with no normalising or escaping.
            return value.Url;
        }
    }
}
