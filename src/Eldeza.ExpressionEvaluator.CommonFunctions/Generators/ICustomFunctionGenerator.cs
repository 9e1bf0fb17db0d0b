/*
 * Contract for producing custom functions on demand from a list of type definitions.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.Generators;

public interface ICustomFunctionGenerator
{
    IReadOnlyList<ICustomFunction> Generate(IReadOnlyList<ITypeDefinition> typeDefinitions);
}
