/*
 * String form of a list of IFC types with a default type name; the constructor rejects a null
 * default or a null list.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.IfcMapping.StandardDefinitions;

internal sealed class IfcTypesOfValueTypeDto
{
    public IfcTypesOfValueTypeDto(string @default, List<string> ifcTypes)
    {
        Guard.ThrowIf.Argument.IsNull(@default);
        Guard.ThrowIf.Argument.IsNull(ifcTypes);
        Default = @default;
        IfcTypes = ifcTypes;
    }

    public string Default { get; }
    public List<string> IfcTypes { get; }
}
