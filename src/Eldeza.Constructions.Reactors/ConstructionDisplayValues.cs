/*
 * Groups what is shown for one construction instance into one of four shapes. None holds nothing,
 * and NotBound holds only the unbound binding. ForInstanceWithoutTree holds a binding, an optional
 * level height and an outside-tree flag. ForInstanceWithTree holds only a mapping. Binding and
 * mapping are never set together. Callers read each part through the Try methods, which return
 * false when that part is absent.
 */
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.Constructions.Reactors;

internal sealed record ConstructionDisplayValues
{
    public static readonly ConstructionDisplayValues None =
        new ConstructionDisplayValues(
            binding: null,
            levelHeight: null,
            mapping: null,
            hasOwnBindingOutsideTree: false);

    public static readonly ConstructionDisplayValues NotBound =
        new ConstructionDisplayValues(
            ConstructionBindingDisplayValues.NotBound,
            levelHeight: null,
            mapping: null,
            hasOwnBindingOutsideTree: false);

    /// <summary>
    /// Null for None and for values made by ForInstanceWithTree.
    /// </summary>
    private readonly ConstructionBindingDisplayValues? _binding;

    /// <summary>
    /// Set only through ForInstanceWithoutTree, and even there it may stay null.
    /// </summary>
    private readonly Meter? _levelHeight;
    private readonly ConstructionMappingDisplayValues? _mapping;
    private readonly bool _hasOwnBindingOutsideTree;

    private ConstructionDisplayValues(
        ConstructionBindingDisplayValues? binding,
        Meter? levelHeight,
        ConstructionMappingDisplayValues? mapping,
        bool hasOwnBindingOutsideTree)
    {
        _binding = binding;
        _levelHeight = levelHeight;
        _mapping = mapping;
        _hasOwnBindingOutsideTree = hasOwnBindingOutsideTree;
    }

    /// <summary>
    /// Only ForInstanceWithoutTree can make this true; every other shape keeps it false.
    /// </summary>
    public bool HasOwnBindingOutsideTree => _hasOwnBindingOutsideTree;

    public static ConstructionDisplayValues ForInstanceWithoutTree(
        ConstructionBindingDisplayValues binding,
        Meter? levelHeight,
        bool hasOwnBindingOutsideTree)
    {
        Argument.IsNull(binding);

        return new ConstructionDisplayValues(
            binding, levelHeight, mapping: null, hasOwnBindingOutsideTree);
    }

    public static ConstructionDisplayValues ForInstanceWithTree(
        ConstructionMappingDisplayValues mapping)
    {
        Argument.IsNull(mapping);

        return new ConstructionDisplayValues(
            binding: null,
            levelHeight: null,
            mapping,
            hasOwnBindingOutsideTree: false);
    }

    /// <summary>
    /// The out value is the stored binding itself, so a true result always gives a non-null
    /// binding.
    /// </summary>
    public bool TryGetBinding(out ConstructionBindingDisplayValues? binding)
    {
        binding = _binding;
        return binding is not null;
    }

    /// <summary>
    /// When no height is stored, the out value is default(Meter) and the method returns false, so
    /// callers must check the result before using the height.
    /// </summary>
    public bool TryGetLevelHeight(out Meter levelHeight)
    {
        levelHeight = _levelHeight.GetValueOrDefault();
        return _levelHeight.HasValue;
    }

    /// <summary>
    /// Returns true only for values made by ForInstanceWithTree.
    /// </summary>
    public bool TryGetMapping(
        out ConstructionMappingDisplayValues? mapping)
    {
        mapping = _mapping;
        return mapping is not null;
    }
}
