/*
 * Turns a set of built trees into a connection structure: bad roots are paired with the transform
 * and name looked up for their instance, and every good tree is walked breadth-first to collect
 * system breaks. A system break is a connection point of an item that leads neither to one of its
 * children nor back to its parent. Good roots are passed through unchanged, while bad roots and
 * breaks are gathered in builders and frozen at the end.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ConnectionTree;

/// <summary>
/// Структура подключения, которая включает в себя корневые узлы системы и информацию о системных разрывах.
/// </summary>
public sealed class ConnectionTreeStructure
{
    /// <summary>
    /// Конструирует структуру подключения.
    /// </summary>
    /// <param name="trees">Деревья.</param>
    /// <param name="elementParameters">Параметры элементов подключения, размещаемых в дереве.</param>
    public ConnectionTreeStructure(ResultTrees trees,
        IReadOnlyDictionary<ProductInstanceId, (TransformationMatrix Transform, string Name)> elementParameters)
    {
        Guard.ThrowIf.Argument.IsNull(trees);
        Guard.ThrowIf.Argument.IsNull(elementParameters);
        ConstantList<BadRoot>.Builder badRoots = ConstantList.CreateBuilder<BadRoot>();
        ConstantSet<SystemBreak>.Builder systemBreaks = ConstantSet.CreateBuilder<SystemBreak>();

        foreach ((IConnectionTreeItem root, BuildingTreeStatus buildingTreeStatus) in trees.BadRoots)
        {
            // A bad root whose instance has no entry in elementParameters is left out of BadRoots.
            if (elementParameters.TryGetValue(root.InstanceId,
                    out (TransformationMatrix Transform, string Name) parameters))
            {
                badRoots.Add(new BadRoot(root, parameters.Transform, parameters.Name, buildingTreeStatus));
            }
        }

        foreach (IConnectionTreeItem root in trees.GoodRoots)
        {
            // No visited set is kept, so each item is reached only through its parent's Children.
            var queue = new Queue<IConnectionTreeItem>();
            queue.Enqueue(root);

            while (queue.Any())
            {
                IConnectionTreeItem item = queue.Dequeue();
                foreach (IConnectionPoint point in item.ConnectionPoints)
                {
                    // A point that carries a child is connected, so it is not a break.
                    if (item.Children.ContainsKey(point))
                    {
                        continue;
                    }

                    // A root has no Parent, so every free point of a root counts; for other items
                    // the point that joins the parent is skipped.
                    if (item.Parent != null && item.Parent.ConnectionPoint.Equals(point))
                    {
                        continue;
                    }

                    // The indexer throws KeyNotFoundException if a good-tree item is missing from
                    // elementParameters. Example: an item with three points, one to its parent and
                    // one to a child, yields one break. Equal name and position pairs collapse to
                    // one entry in the set.
                    systemBreaks.Add(new SystemBreak(elementParameters[item.InstanceId].Name, point.Position));
                }

                foreach ((IConnectionPoint _, TreeItemPointPair pair) in item.Children)
                {
                    queue.Enqueue(pair.TreeItem);
                }
            }
        }

        GoodRoots = trees.GoodRoots;
        BadRoots = badRoots.MoveToConstant();
        SystemBreaks = systemBreaks.MoveToConstant();
    }

    /// <summary>
    /// Возвращает корректные системы.
    /// </summary>
    public ConstantList<IConnectionTreeItem> GoodRoots { get; }

    /// <summary>
    /// Возвращает некорректные системы.
    /// </summary>
    public ConstantList<BadRoot> BadRoots { get; }

    /// <summary>
    /// Возвращает системные разрывы.
    /// </summary>
    public ConstantSet<SystemBreak> SystemBreaks { get; }
}
