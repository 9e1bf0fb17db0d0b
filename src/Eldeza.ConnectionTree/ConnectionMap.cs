/*
 * Indexes tree items by the voxel that holds each of their connection points, and answers
 * proximity queries. Add files an item-point pair under a single voxel. TryGetTreeItems searches
 * the point's voxel and all of its neighbours, so two points on either side of a voxel boundary
 * still find each other.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Extensions;

namespace Eldeza.ConnectionTree;

internal sealed class ConnectionMap
{
    private readonly Dictionary<Voxel, List<TreeItemPointPair>> _positionToTreeItemsMap = new();

	public bool TryGetTreeItems(IConnectionPoint connection, out List<TreeItemPointPair> pairs)
	{
		Guard.ThrowIf.Argument.IsNull(connection);
		IEnumerable<Voxel> voxels = GetAllAdjoiningVoxels(connection.Position);
		var resultPairs = new List<TreeItemPointPair>();
		foreach (Voxel voxel in voxels)
		{
			if (_positionToTreeItemsMap.TryGetValue(voxel, out List<TreeItemPointPair> tmpPairs))
            {
				resultPairs.AddRange(tmpPairs);
            }
		}
		pairs = resultPairs;
		// Pairs is never null; false only means that no voxel in the neighbourhood held anything.
		return resultPairs.Any();
	}

	public void Add(IConnectionPoint point, ConnectionTreeItem treeItem)
    {
        Guard.ThrowIf.Argument.IsNull(point);
        Guard.ThrowIf.Argument.IsNull(treeItem);
        Voxel voxel = point.Position.GetVoxel();
        _positionToTreeItemsMap.GetOrAdd(voxel, () => new List<TreeItemPointPair>())
            .Add(new TreeItemPointPair(treeItem, point));
    }
  
	private static IEnumerable<Voxel> GetAllAdjoiningVoxels(Position3D position)
	{
		Voxel voxel = position.GetVoxel();
		var xs = new List<long> { voxel.XNumber, voxel.XNumber + 1, voxel.XNumber - 1 };
		var ys = new List<long> { voxel.YNumber, voxel.YNumber + 1, voxel.YNumber - 1 };
		var zs = new List<long> { voxel.ZNumber, voxel.ZNumber + 1, voxel.ZNumber - 1 };
		// Collects the 3×3×3 block of 27 voxels around the centre; for voxel (0,0,0) that is every
		// combination of -1, 0 and 1 on the three axes.
		var hash = new HashSet<Voxel>();
		for (int i = 0; i < 3; i++)
        {
			for (int j = 0; j < 3; j++)
            {
				for (int k = 0; k < 3; k++)
                {
					hash.Add(new Voxel(xs[i], ys[j], zs[k]));
                }
            }
        }
		return hash;
	}
}
