/*
 * Carries one tree item with its transformation matrix, name and tree-building status.
 */
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ConnectionTree;

public readonly record struct BadRoot(
    IConnectionTreeItem Item,
    TransformationMatrix Transformation,
    string Name,
    BuildingTreeStatus Status);
