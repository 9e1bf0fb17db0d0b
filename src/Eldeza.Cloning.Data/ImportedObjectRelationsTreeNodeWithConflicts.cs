using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.Cloning.Data;

/// <summary>
/// An imported product with how it stands in the destination, and the imported products it refers to.
/// </summary>
public sealed class ImportedObjectRelationsTreeNodeWithConflicts
{
    private readonly List<ImportedObjectRelationsTreeNodeWithConflicts> _children = new();

    public ImportedObjectRelationsTreeNodeWithConflicts(InstanceId id, string name, ImportConflict conflict)
    {
        Guard.ThrowIf.Argument.IsNull(name);
        Id = id;
        Name = name;
        Conflict = conflict;
    }

    public InstanceId Id { get; }

    public string Name { get; }

    public ImportConflict Conflict { get; }

    public IReadOnlyList<ImportedObjectRelationsTreeNodeWithConflicts> Children => _children;

    public void AddChild(ImportedObjectRelationsTreeNodeWithConflicts child)
    {
        Guard.ThrowIf.Argument.IsNull(child);
        _children.Add(child);
    }
}
