using Prisarix.Collections.WriteProtected;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Constructions.Commands;

/// <summary>
/// Mapping analysis of all instances. It either carries the per-instance analyses or only the
/// reason no tree exists.
/// </summary>
public sealed class ConstructionMappingsAnalysis
{
    public ConstructionMappingsAnalysis(ConstantList<InstanceConstructionMappingAnalysis> instances, ConstantList<MappedInstance> mappedInstances)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(instances.IsValid, nameof(instances));
        Guard.ThrowIf.Argument.IsStructNotInitialized(mappedInstances.IsValid, nameof(mappedInstances));
        // _hasTree is set only here. The tree-less constructor leaves it false, which is how
        // TryGetTreeAbsence tells the two apart.
        _hasTree = true;
        Instances = instances;
        MappedInstances = mappedInstances;
    }

    /// <summary>
    /// The mapping analysis of constructions that do not have a tree yet.
    /// </summary>
    private ConstructionMappingsAnalysis(ConstructionTreeAbsence treeAbsence)
    {
        // Instances and MappedInstances are empty rather than default, so callers can iterate them
        // without checking for a tree.
        _treeAbsence = treeAbsence;
        Instances = ConstantList<InstanceConstructionMappingAnalysis>.Empty;
        MappedInstances = ConstantList<MappedInstance>.Empty;
    }

    public ConstantList<InstanceConstructionMappingAnalysis> Instances { get; }

    public ConstantList<MappedInstance> MappedInstances { get; }

    public static ConstructionMappingsAnalysis WithoutTree(ConstructionTreeAbsence treeAbsence)
    {
        return new(treeAbsence);
    }

    /// <summary>
    /// The outcome depends on _hasTree, not on whether Instances is empty. A tree with no instances
    /// still returns false.
    /// </summary>
    public bool TryGetTreeAbsence(out ConstructionTreeAbsence treeAbsence)
    {
        treeAbsence = _treeAbsence;
        return !_hasTree;
    }

    /// <summary>
    /// Distinguishes the analysis with a tree from the analysis without a tree, where the instances are empty.
    /// </summary>
    private readonly bool _hasTree;

    /// <summary>
    /// Why no construction has a tree, when the analysis has none.
    /// </summary>
    private readonly ConstructionTreeAbsence _treeAbsence;
}
