/*
 * Compares layer names so that any name in the system set sorts before any name outside it, with
 * natural, case-insensitive order within each group.
 */
using System;
using System.Collections.Generic;
using Eldeza.CadPlatform;
using Prisarix.Collections.WriteProtected.Constant.Set;
using NaturalSort.Extension;

namespace Eldeza.CadViewEntities.Layers;

internal sealed partial class LayerNameComparer : IComparer<string?>
{
    private readonly ConstantSet<string> _systemLayerNames;

    /// <summary>
    /// Natural order compares digit runs by value, so "Layer2" sorts before "Layer10".
    /// </summary>
    private static readonly NaturalSortComparer NaturalComparer = new(StringComparison.OrdinalIgnoreCase);

    public LayerNameComparer(ConstantSet<string> systemLayerNames)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(systemLayerNames.IsValid, nameof(systemLayerNames));

        _systemLayerNames = systemLayerNames;
    }

    public int Compare(string? left, string? right)
    {
        bool isLeftSystemLayer = IsSystemLayer(left);
        bool isRightSystemLayer = IsSystemLayer(right);
        // For example, system "0" against user "A" returns -1 whatever the text order would be.
        if (isLeftSystemLayer != isRightSystemLayer)
            return isLeftSystemLayer ? -1 : 1;

        return NaturalComparer.Compare(left, right);
    }
}
