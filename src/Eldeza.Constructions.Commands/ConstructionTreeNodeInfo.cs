/*
 * Holds one immutable node of a construction tree: an id, a name and child nodes of the same type,
 * so a whole tree hangs from its root node and a leaf has an empty child list.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Constructions.Commands;

/// <summary>
/// A node in the tree of construction instances.
/// </summary>
public sealed class ConstructionTreeNodeInfo
{
    public ConstructionTreeNodeInfo(ProductInstanceId id, string name, ConstantList<ConstructionTreeNodeInfo> children)
    {
        // The guards reject an invalid id, a null name and an uninitialized child list; an empty
        // name is allowed.
        Guard.ThrowIf.Argument.IsStructNotInitialized(id.IsValid, nameof(id));
        Guard.ThrowIf.Argument.IsNull(name, nameof(name));
        Guard.ThrowIf.Argument.IsStructNotInitialized(children.IsValid, nameof(children));
        Id = id;
        Name = name;
        Children = children;
    }

    public ProductInstanceId Id { get; }

    public string Name { get; }

    public ConstantList<ConstructionTreeNodeInfo> Children { get; }
}
