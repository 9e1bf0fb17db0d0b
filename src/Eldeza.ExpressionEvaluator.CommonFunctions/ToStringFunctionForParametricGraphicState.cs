using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// Функция преобразования состояния параметрической графики в строку.
    /// </summary>
    [CustomFunction]
    public sealed class ToStringFunctionForParametricGraphicState : ICustomFunction<ParametricGraphicState, string>
    {
        /// <inheritdoc />
        public string Name => "ToString";

        /// <inheritdoc />
        public string Description => Strings.ToStringDescription;

        /// <summary>
        /// Возвращает строковое представление состояния параметрической графики.
        /// </summary>
        /// <param name="evaluationContext">Контекст вычисления выражения.</param>
        /// <param name="state">Состояние параметрической графики.</param>
        public string Evaluate(ExpressionEvaluationContext evaluationContext, ParametricGraphicState state)
        {
            // Every state gives the same fixed resource label. The state argument is not read, so
            // null is allowed here.
            return ModelsRepository.BasicData.Resources.Strings.ParametricGraphicState;
        }
    }
}
