/*
 * Node of a connection tree that holds an element's family facade, connection points and instance
 * id, plus at most one parent link and child links keyed by connection point. TryAddChild is the
 * only place links are made, and it refuses a child that already has a parent, which keeps each
 * item under a single parent.
 */
using System.Collections.Generic;
using BuildingParts = Eldeza.ModelsRepository.PredefinedFamilies;
using DataProvider = Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ConnectionTree;

internal sealed class ConnectionTreeItem : IConnectionTreeItem
{
    /// <summary>
    /// Filled with Dictionary.Add, so a second child under the same point key throws.
    /// </summary>
    private readonly Dictionary<IConnectionPoint, TreeItemPointPair> _children;

    public ConnectionTreeItem(BuildingParts.IPredefinedFamilyFacade familyFacade, IReadOnlyList<IConnectionPoint> connectionPoints,
        DataProvider.ProductInstanceId productInstanceId)
	{
        Guard.ThrowIf.Argument.IsNull(familyFacade);
		Guard.ThrowIf.Argument.IsNull(connectionPoints);
		InstanceId = productInstanceId;
        FamilyFacade = familyFacade;
        ConnectionPoints = connectionPoints;
        _children = new();
    }

    public DataProvider.ProductInstanceId InstanceId { get; }

    public BuildingParts.IPredefinedFamilyFacade FamilyFacade { get; }

    public IReadOnlyList<IConnectionPoint> ConnectionPoints { get; }

    /// <summary>
    /// Null until some item adopts this one through TryAddChild.
    /// </summary>
    public TreeItemPointPair Parent { get; private set; }

    public IReadOnlyDictionary<IConnectionPoint, TreeItemPointPair> Children => _children;

    public bool TryAddChild(TreeItemPointPair childPair, IConnectionPoint point)
    {
        Guard.ThrowIf.Argument.IsNull(point);
        Guard.ThrowIf.Argument.IsNull(childPair);
        ConnectionTreeItem childItem = childPair.InternalTreeItem;
        if (childItem.Parent is not null)
        {
            return false;
        }
        _children.Add(point, childPair);
        // The back link pairs the parent with the child's own point taken from childPair, while
        // the parent's Children entry is keyed by the point passed in.
        childItem.Parent = new TreeItemPointPair(this, childPair.ConnectionPoint);
        return true;
    }

    /// <summary>
    /// Items are equal when their InstanceId is equal, so two instances of one family stay distinct
    /// in sets and lookups.
    /// </summary>
    public bool Equals(IConnectionTreeItem other)
    {
        if (other is null)
        {
            return false;
        }
        if (ReferenceEquals(this, other))
        {
            return true;
        }
        return other is ConnectionTreeItem item
            && EqualityComparer<DataProvider.ProductInstanceId>.Default.Equals(InstanceId, item.InstanceId);
    }
    
    /// <summary>
    /// Objects that are not tree items are never equal; tree items defer to the InstanceId
    /// comparison.
    /// </summary>
    public override bool Equals(object obj)
        => ReferenceEquals(this, obj) || obj is ConnectionTreeItem point && Equals(point);

    public override int GetHashCode() => EqualityComparer<DataProvider.ProductInstanceId>.Default.GetHashCode(InstanceId);
}
