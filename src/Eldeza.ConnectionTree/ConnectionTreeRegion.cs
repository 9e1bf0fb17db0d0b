using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ConnectionTree;

/// <summary>
/// Область, которую заполняют узлы дерева оборудования.
/// </summary>
public sealed class ConnectionTreeRegion
{
    private readonly HashSet<Voxel> _voxels = [];
    private readonly HashSet<ProductInstanceId> _nodes = [];

    /// <summary>
    /// Конструирует область, которую заполняет заданное дерево оборудования.
    /// </summary>
    /// <param name="structure">Корень дерева.</param>
    public ConnectionTreeRegion(ConnectionTreeStructure structure)
    {
        Guard.ThrowIf.Argument.IsNull(structure);
        // A stack gives depth-first order; the order of visits does not change the resulting sets,
        // only the work done.
        var queue = new Stack<IConnectionTreeItem>();
        foreach (IConnectionTreeItem item in structure.GoodRoots)
        {
            queue.Push(item);
        }

        foreach (BadRoot badRoot in structure.BadRoots)
        {
            queue.Push(badRoot.Item);
        }

        while (queue.TryPop(out IConnectionTreeItem? item))
        {
            // Add returns false for an item already seen, so shared or repeated items are expanded
            // once and a cycle cannot loop forever.
            if (_nodes.Add(item.InstanceId))
            {
                // Add voxels containing this item
                foreach (IConnectionPoint connectionPoint in item.ConnectionPoints)
                {
                    // Only connection point positions mark cells, so a long item with two
                    // far-apart ends leaves the cells between them unmarked.
                    _voxels.Add(connectionPoint.Position.GetVoxel());
                }

                foreach ((IConnectionPoint point, TreeItemPointPair pair) in item.Children)
                {
                    queue.Push(pair.TreeItem);
                }
            }
        }
    }

    /// <summary>
    /// Проверяет, что элемент с заданным идентификатором содержится хотя бы в одному воксесле.
    /// </summary>
    /// <param name="instance">Идентификатор элемента.</param>
    /// <returns>true - если содержит.</returns>
    public bool ContainsNode(ProductInstanceId instance) =>
        _nodes.Contains(instance);

    /// <summary>
    /// Проверяет, что заданная позиция, граничит с какой то имеющейся вокселью.
    /// </summary>
    /// <param name="position">Позиция.</param>
    /// <returns>true - если граничит.</returns>
    public bool Touches(Position3D position)
    {
        Voxel voxel = position.GetVoxel();
        // The 3×3×3 neighbourhood lets a position just across a cell boundary still count as
        // touching, so two points closer than one cell always match.
        for (var x = -1L; x <= 1L; x++)
        {
            for (var y = -1L; y <= 1L; y++)
            {
                for (var z = -1L; z <= 1L; z++)
                {
                    // Adding ±1 to a number clamped at long.MaxValue or long.MinValue wraps around
                    // in unchecked arithmetic.
                    var neighbour = new Voxel(voxel.XNumber + x, voxel.YNumber + y, voxel.ZNumber + z);
                    if (_voxels.Contains(neighbour))
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }
}
