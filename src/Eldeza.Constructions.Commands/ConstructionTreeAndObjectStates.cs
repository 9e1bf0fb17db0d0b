using System.Diagnostics.CodeAnalysis;
using Prisarix.Collections.WriteProtected;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Constructions.Commands;

/// <summary>
/// The load result of the construction tree and construction states for the instances being mapped.
/// </summary>
public sealed class ConstructionTreeAndObjectStates
{
    /// <summary>
    /// A non-null root marks the loaded-tree case. TryGetTree and TryGetTreeAbsence both depend on
    /// it.
    /// </summary>
    public ConstructionTreeAndObjectStates(ConstructionTreeNodeInfo rootConstruction, ConstantList<ObjectConstructionState> objectStates)
    {
        Guard.ThrowIf.Argument.IsNull(rootConstruction, nameof(rootConstruction));
        Guard.ThrowIf.Argument.IsStructNotInitialized(objectStates.IsValid, nameof(objectStates));
        _rootConstruction = rootConstruction;
        _objectStates = objectStates;
    }

    /// <summary>
    /// The load result of constructions that do not have a tree yet.
    /// </summary>
    private ConstructionTreeAndObjectStates(ConstructionTreeAbsence treeAbsence)
    {
        // _rootConstruction stays null here, and that null is the only marker of the tree-less
        // case.
        _treeAbsence = treeAbsence;
        _objectStates = ConstantList<ObjectConstructionState>.Empty;
    }

    /// <summary>
    /// The states are empty because no construction has a tree.
    /// </summary>
    public static ConstructionTreeAndObjectStates WithoutTree(ConstructionTreeAbsence treeAbsence)
    {
        return new(treeAbsence);
    }

    /// <summary>
    /// objectStates is assigned in both cases and is empty when there is no tree.
    /// </summary>
    public bool TryGetTree([MaybeNullWhen(false)] out ConstructionTreeNodeInfo rootConstruction, out ConstantList<ObjectConstructionState> objectStates)
    {
        rootConstruction = _rootConstruction;
        objectStates = _objectStates;
        return rootConstruction is not null;
    }

    /// <summary>
    /// Always the opposite of TryGetTree, because both test the same null root.
    /// </summary>
    public bool TryGetTreeAbsence(out ConstructionTreeAbsence treeAbsence)
    {
        treeAbsence = _treeAbsence;
        return _rootConstruction is null;
    }

    private readonly ConstructionTreeNodeInfo _rootConstruction;

    private readonly ConstantList<ObjectConstructionState> _objectStates;

    private readonly ConstructionTreeAbsence _treeAbsence;
}
