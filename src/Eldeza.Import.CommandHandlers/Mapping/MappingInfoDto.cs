/*
 * Mapping configuration: per string key, lists of lists of mapped families, plus IFC properties to
 * ignore.
 */
using System.Text.Json.Serialization;

namespace Eldeza.Import.CommandHandlers.Mapping;

public sealed class MappingInfoDto
{
    public Dictionary<string, IReadOnlyList<IReadOnlyList<MappedFamilyInfoDto>>> Mappings { get; } = new();
    public List<IfcPropertyInfoDto> IgnoringProperties { get; } = new();
}
