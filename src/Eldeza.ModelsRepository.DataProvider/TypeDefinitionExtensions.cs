/*
 * Gets a type definition's default value by creating a new field from it and reading that field's
 * value.
 */
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataProvider;

public static class TypeDefinitionExtensions
{
    public static object GetDefaultValue(this ITypeDefinition typeDefinition)
    {
        Guard.ThrowIf.Argument.IsNull(typeDefinition);
        return typeDefinition.CreateField().GetValue();
    }
}
