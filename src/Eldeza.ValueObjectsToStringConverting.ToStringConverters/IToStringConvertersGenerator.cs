using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

/// <summary>
/// Makes the converters of the value types known only from the type definitions.
/// </summary>
public interface IToStringConvertersGenerator
{
    /// <summary>
    /// The converters this generator can make for the given type definitions.
    /// </summary>
    ConstantList<IToStringConverter> Generate(IReadOnlyList<ITypeDefinition> typeDefinitions);
}
