/*
 * Contract for producing value type converters on demand from a list of type definitions.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.Generators;

public interface IValueTypeConverterGenerator
{
    IReadOnlyList<IValueTypeConverter> Generate(IReadOnlyList<ITypeDefinition> typeDefinitions);
}
