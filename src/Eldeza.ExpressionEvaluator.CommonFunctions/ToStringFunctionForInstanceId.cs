using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// Функция преобразования идентификатора пользовательского объекта в строку.
    /// </summary>
    [CustomFunction]
    public sealed class ToStringFunctionForInstanceId : ICustomFunction<InstanceId, string>
    {
        /// <inheritdoc />
        public string Name => "ToString";

        /// <inheritdoc />
        public string Description => Strings.ToStringDescription;

        /// <summary>
        /// Возвращает строковое представление идентификатора пользовательского объекта.
        /// </summary>
        /// <param name="evaluationContext">Контекст вычисления выражения.</param>
        /// <param name="value">Идентификатор пользовательского объекта.</param>        
        public string Evaluate(
            ExpressionEvaluationContext evaluationContext,
            InstanceId value)
        {
            // Every InstanceId gives the same fixed resource text, so the identifier itself never
            // appears in the output. The result does not depend on value.
            return Strings.ObjectReference;
        }
    }
}
