/*
 * Maps every ParametricGraphicState to one fixed localized label, Strings.ParametricGraphicState
 * from the BasicData resources, without reading the state itself.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData.Resources;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class ParametricGraphicStateParaToStringValueTypeConverter : ValueTypeConverter<ParametricGraphicState, string>
{
    public override string Convert(ExpressionEvaluationContext context, ParametricGraphicState from) =>
        Strings.ParametricGraphicState;
}
