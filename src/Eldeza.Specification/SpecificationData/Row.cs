using Eldeza.ModelsRepository.DataProvider;

using static Guard.ThrowIf.Argument;

namespace Eldeza.Specification.SpecificationData;

/// <summary>
/// A table row: its cells by column id and the ids of the elements it stands for (none for a
/// chapter heading).
/// </summary>
public sealed class Row
{
    public Row(IReadOnlyDictionary<string, IRowField> fields, IReadOnlyList<InstanceId> objectIds)
    {
        IsNull(fields);
        IsNull(objectIds);
        Fields = fields;
        ObjectIds = objectIds;
    }

    public IReadOnlyDictionary<string, IRowField> Fields { get; }
    public IReadOnlyList<InstanceId> ObjectIds { get; }
}
