/*
 * Plain shape of one model info entry as serialized to JSON. Nothing is validated here;
 * IfcModelInfoConverter checks each field on reading.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadProjectDemo.Commands.Ifc;

internal sealed class IfcModelInfoEntry
{
    public string FilePath { get; init; } = null!;

    public string? Base64IfcProjectGlobalId { get; init; }

    public DateTime FileWriteTime { get; init; }

    public ProductId? MappingProfileId { get; init; }

    public HashSet<string>? ExcludedIfcClasses { get; init; }
}
