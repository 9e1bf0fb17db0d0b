/*
 * Assigns a display color to tree items by their air velocity, using one color table per system.
 * For each root whose equipment is a system enter, that equipment's color table becomes a range
 * table. A depth-first walk from the root then colors each item whose velocity is known and falls
 * within the table. Roots of any other kind are skipped.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Eldeza.CommonValueObjects;
using Eldeza.ConnectionTree;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.VentilationData;
using Eldeza.Utils.RangeTable;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.Guard;

namespace Eldeza.Ventilation.Reactors;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ColorByVelocityCalculator : IColorByVelocityCalculator
{
    public ConstantDictionary<ProductInstanceId, Color> Calculate(ReadOnlyList<IConnectionTreeItem> roots, ReadOnlyDictionary<ProductInstanceId, Speed> velocities)
    {
        ThrowIf.Argument.IsStructNotInitialized(velocities.IsValid, nameof(velocities));
        ThrowIf.Argument.IsStructNotInitialized(roots.IsValid, nameof(roots));

        var resultBuilder = ConstantDictionary.CreateBuilder<ProductInstanceId, Color>();

        foreach (var root in roots)
        {
            if (root.FamilyFacade is not ISystemEnterVentilationEquipment firstLineOfSystem)
            {
                continue;
            }

            var rangeTableBuilder = new RangeTable<Speed, Color>.Builder(firstLineOfSystem.ColorTable.Count);

            foreach (var tableEntry in firstLineOfSystem.ColorTable)
            {
                // The result of TryAdd is ignored, so an entry the builder rejects is dropped
                // without notice.
                rangeTableBuilder.TryAdd(tableEntry.Speed, tableEntry.Color);
            }

            var table = rangeTableBuilder.Build(new SpeedComparer(), new ColorInterpolator());
            var stack = new Stack<IConnectionTreeItem>();

            stack.Push(root);

            while (stack.Any())
            {
                var item = stack.Pop();
                // Children are pushed only when their parent got a color, so an item with no
                // velocity, or one the table cannot place, cuts off its whole subtree.
                if (velocities.TryGetValue(item.InstanceId, out var velocity) && table.TryGet(velocity, out var color))
                {
                    resultBuilder.Add(item.InstanceId, color);
                    foreach (var (_, child) in item.Children)
                    {
                        stack.Push(child.TreeItem);
                    }
                }
            }
        }

        return resultBuilder.MoveToConstant();
    }
}

internal sealed class ColorInterpolator : IInterpolator<Speed, Color>
{
    public bool TryInterpolate(KeyValuePair<Speed, Color> firstPoints, KeyValuePair<Speed, Color> secondPoints, Speed key, out Color value)
    {
        // There is no blending: a speed between two table entries takes the color of the first
        // entry passed in, and the call always succeeds.
        value = firstPoints.Value;
        return true;
    }
}
