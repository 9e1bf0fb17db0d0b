/*
 * Checks the construction product tree builder. The root construction is node 0, and each AddChild
 * returns the next number in the order of adding. A parent number not yet issued is refused, and
 * MoveToTree hands the tree over once, after which a second call throws.
 */
using System;
using Eldeza.Import.Commands.IfcModelConstructions;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// Eldeza.Import.Commands's product tree of constructions: numbered in the order they are added, each under a part added before it.
/// </summary>
public sealed class IfcModelConstructionProductTreeTests
{
    [Fact]
    public void Parts_are_numbered_in_order_under_their_parents_and_an_unknown_parent_is_refused()
    {
        var building = Construction(ConstructionKind.Building, ConstructionPath.CreateRoot("B"));
        var builder = IfcModelConstructionProductTree.CreateBuilder(building);
        var level = Construction(ConstructionKind.Level, building.Path.Append("L1"));
        // Node 0 is the building root, so the level becomes node 1.
        var levelNumber = builder.AddChild(new IfcModelConstructionProductTree.NodeNumber(0), level);

        // Only nodes 0 and 1 exist at this point, so parent 2 is out of range.
        Assert.Throws<ArgumentOutOfRangeException>(() => builder.AddChild(new IfcModelConstructionProductTree.NodeNumber(2), level));

        var tree = builder.MoveToTree();
        Assert.Equal(1, levelNumber.Value);
        Assert.Equal(level, Assert.Single(tree.Nodes[0].Children.AsEnumerable()).Construction);
        // The level was added as a leaf, so node 1 has no children.
        Assert.Empty(tree.Nodes[1].Children.AsEnumerable());
        Assert.Throws<InvalidOperationException>(() => builder.MoveToTree());
    }

    private static IfcModelConstructionInfo Construction(ConstructionKind kind, ConstructionPath path) => new(kind, TransformationMatrix.Identity, path);
}
