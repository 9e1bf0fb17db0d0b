using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;

using Prisarix.Common.ValueObjects.Common;

using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// Функция преобразования денег в строку.
    /// </summary>
    [CustomFunction]
    public sealed class ToStringFunctionForMoney : ICustomFunction<Money, string>
    {
        /// <inheritdoc />
        public string Name => "ToString";

        /// <inheritdoc />
        public string Description => Strings.ToStringDescription;

        /// <summary>
        /// Возвращает строковое представление денег.
        /// </summary>
        /// <param name="evaluationContext">Контекст вычисления выражения.</param>
        /// <param name="value">Деньги.</param>
        public string Evaluate(
            ExpressionEvaluationContext evaluationContext,
            Money value)
        {
            // This takes no unit argument and always prints conventional units. It uses the shared
            // three-decimal format, so 12.3456 prints as "12.346".
            return ConventionalUnits.ValueInConventionalUnits(value.ConventionalUnits).ToString("0.###;-0.###;0");
        }
    }
}
