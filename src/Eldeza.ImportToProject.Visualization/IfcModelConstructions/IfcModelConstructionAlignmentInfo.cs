/*
 * Precomputes two lookup tables for one construction alignment: the numbers of all nodes that lie
 * above an unaligned node, and the mismatch found for each unaligned node. Collect rejects a null
 * alignment, and the constructor fills both tables once. GetStatus and TryGetMismatch then only
 * read those tables, so answering for a node is a set or dictionary lookup instead of a walk over
 * the tree.
 */
using Eldeza.Functional;
using Eldeza.Import.Commands.IfcModelConstructions;
using System;
using System.Collections.Generic;

namespace Eldeza.ImportToProject.Visualization.IfcModelConstructions;

internal sealed class IfcModelConstructionAlignmentInfo
{
    private readonly Optional<IfcModelConstructionInsertionTarget> _insertionTarget;
    /// <summary>
    /// Numbers of the nodes that have at least one unaligned descendant, up to and including the
    /// imported root; an unaligned node is itself in the set only if it sits above another
    /// unaligned node.
    /// </summary>
    private readonly HashSet<IfcModelImportedConstructionTree.NodeNumber> _ancestorsOfUnaligned;
    /// <summary>
    /// Keyed only by unaligned nodes for which IfcModelConstructionMismatches.TryFind succeeded.
    /// </summary>
    private readonly Dictionary<IfcModelImportedConstructionTree.Node, IfcModelConstructionMismatch> _mismatches;

    private IfcModelConstructionAlignmentInfo(
        IfcModelConstructionAlignment alignment,
        Optional<IfcModelConstructionInsertionTarget> insertionTarget)
    {
        Alignment = alignment;
        _insertionTarget = insertionTarget;
        _ancestorsOfUnaligned = CollectAncestorsOfUnaligned(alignment);
        _mismatches = FindMismatches(alignment);
    }

    public static IfcModelConstructionAlignmentInfo Collect(IfcModelConstructionAlignment alignment, Optional<IfcModelConstructionInsertionTarget> insertionTarget)
    {
        Guard.ThrowIf.Argument.IsNull(alignment);

        return new IfcModelConstructionAlignmentInfo(alignment, insertionTarget);
    }

    public IfcModelConstructionAlignment Alignment { get; }

    public IfcModelConstructionStatus GetStatus(IfcModelImportedConstructionTree.Node node)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(node.IsValid);

        // A node missing from the alignment is Unaligned whatever its kind, before any ancestor
        // check.
        if (!Alignment.TryGetAlignedConstruction(node, out _))
        {
            return IfcModelConstructionStatus.Unaligned;
        }

        // Only a plan unit that is aligned but has an unaligned descendant becomes PartlyAligned;
        // nodes of other kinds stay Aligned even when part of their subtree is unaligned.
        return IfcModelConstructionKinds.IsPlanUnit(node.Construction.Kind) &&
               _ancestorsOfUnaligned.Contains(node.Number)
            ? IfcModelConstructionStatus.PartlyAligned
            : IfcModelConstructionStatus.Aligned;
    }

    public bool TryGetMismatch(IfcModelImportedConstructionTree.Node node, out IfcModelConstructionMismatch mismatch)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(node.IsValid);

        // Returns false both for aligned nodes and for unaligned nodes without a found mismatch.
        return _mismatches.TryGetValue(node, out mismatch);
    }

    private static HashSet<IfcModelImportedConstructionTree.NodeNumber> CollectAncestorsOfUnaligned(IfcModelConstructionAlignment alignment)
    {
        IfcModelImportedConstructionTree.NodeNumber rootNumber = alignment.ImportedRoot.Number;
        HashSet<IfcModelImportedConstructionTree.NodeNumber> ancestors = new HashSet<IfcModelImportedConstructionTree.NodeNumber>();

        foreach (IfcModelConstructionUnalignedNode unaligned in alignment.UnalignedNodes)
        {
            IfcModelImportedConstructionTree.Node current = unaligned.Node;
            // The walk stops at the imported root, at a node without a parent, or at the first
            // parent already in the set, because that parent's ancestors were added by an earlier
            // walk. For example, with unaligned siblings A and B under parent P under root R, A's
            // walk adds P and R, and B's walk stops at once because P is already present.
            while (current.Number != rootNumber &&
                   current.TryGetParent(out IfcModelImportedConstructionTree.Node parent) &&
                   ancestors.Add(parent.Number))
            {
                current = parent;
            }
        }

        return ancestors;
    }

    private static Dictionary<IfcModelImportedConstructionTree.Node, IfcModelConstructionMismatch> FindMismatches(IfcModelConstructionAlignment alignment)
    {
        Dictionary<IfcModelImportedConstructionTree.Node, IfcModelConstructionMismatch> mismatches = new Dictionary<IfcModelImportedConstructionTree.Node, IfcModelConstructionMismatch>();
        foreach (IfcModelConstructionUnalignedNode unaligned in alignment.UnalignedNodes)
        {
            if (IfcModelConstructionMismatches.TryFind(unaligned, alignment, out IfcModelConstructionMismatch mismatch))
            {
                // Dictionary.Add throws on a duplicate key, so each unaligned node must occur only
                // once in UnalignedNodes.
                mismatches.Add(unaligned.Node, mismatch);
            }
        }

        return mismatches;
    }
}
