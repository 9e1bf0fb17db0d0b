/*
 * Reports whether a type definition's runtime type implements a closed form of
 * IGenericListTypeDefinition<>, found by the interface's generic name.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.IfcImportTool.Xbim5;

internal static class TypeDefinitionExtensions
{
    public static bool IsGenericListTypeDefinition(this ITypeDefinition typeDefinition)
    {
        Guard.ThrowIf.Argument.IsNull(typeDefinition, nameof(typeDefinition));
        return typeDefinition.GetType().GetInterface(typeof(IGenericListTypeDefinition<>).Name) != null;
    }
}
