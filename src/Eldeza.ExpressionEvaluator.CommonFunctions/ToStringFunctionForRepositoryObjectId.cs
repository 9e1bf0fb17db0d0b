using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// Функция преобразования идентификатора объекта репозитория в строку.
    /// </summary>
    [CustomFunction]
    public sealed class ToStringFunctionForRepositoryObjectId : ICustomFunction<RepositoryObjectId, string>
    {
        /// <inheritdoc />
        public string Name => "ToString";

        /// <inheritdoc />
        public string Description => Strings.ToStringDescription;

        /// <summary>
        /// Возвращает строковое представление идентификатора объекта репозитория.
        /// </summary>
        /// <param name="evaluationContext">Контекст вычисления выражения.</param>
        /// <param name="value">Объект типа <see cref="RepositoryObjectId"/>.</param>        
        public string Evaluate(
            ExpressionEvaluationContext evaluationContext,
            RepositoryObjectId value)
        {
            // Like InstanceId, any RepositoryObjectId produces only the fixed ObjectReference
            // resource text. The id value is ignored, and null is not checked.
            return Strings.ObjectReference;
        }
    }
}
