using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Guard;
using Eldeza.ModelsRepository.DataProvider;
using static Eldeza.Constructions.OldLevelsConversion.Filters.OldBuildingAndLevelFilters;

namespace Eldeza.Constructions.OldLevelsConversion.Filters;

/// <summary>
/// A communication tree for old building and old level filters
/// </summary>
/// <remarks>
/// <para>
/// During a conversion of old buildings and old levels to new constructions,
/// we have to evaluate instance and property filters of various models for
/// buildings and levels through a plugin. This tree performs such calculations
/// in a way that takes into account dependence of model instance filters
/// on property filters for other objects.
/// </para>
/// <para>
/// A structure of instance and property filters is a forest of trees where
/// each tree describes a way to query information about a particular part
/// of a building. Roots of such trees are model instance filters that describe
/// a particular set of objects in a repository regardless their correlation
/// to a particular constructions.
/// </para>
/// <para>
/// For example, we can have a model instance filter for a set of sensors
/// of a particular type. Children for such an instance filter are property
/// filters for sensors of a given type that establish their correspondence
/// to a particular construction. Formally, A root of a tree, a property filter,
/// must have a root object of the parent reference.
/// </para>
/// <para>
/// At each non-leaf vertex, we can have some more model instance filters. Instance
/// filters are executed in series order, whereas children property filters can
/// be executed in parallel.
/// </para>
/// <para>
/// Leafs of a tree must are always property filters. They reverse reference object
/// of the parent's reference.
/// </para>
/// <para>
/// Property filters must precede instance filters of the same family in any tree.
/// It is implied that the instance filter behaves like an extension for a parent
/// property filter (at least for non-leaf vertices).
/// </para>
/// <para>
/// Using this structure and processing it recursively with different properties
/// provided to the function, we can generate different BAHT parameter sets that
/// correspond to different parts of a building. We can generate a set of different
/// BAHT formulas that yield values for a given item. We can generate a set of different
/// BAHT queries that obtain the values for a set of objects. We can generate queries
/// for an entire building, so we can obtain an entire sub-tree for a given building
/// by a single indexed request.
/// </para>
/// </remarks>
internal sealed class OldBuildingAndLevelFilterTree
{
    // _propertyFiltersByFamilyFilter - maps a family filter to the list of its property filters (the key is in the property filter)
    private readonly ConstantDictionary<FamilyId, ConstantList<PropertyFilter>> _propertyFiltersByFamilyFilter;

    // _orderedFamilyFiltersByInstanceFilter - maps an instance filter to an ordered
    //     list of family filters to be tried in the specified order
    private readonly ConstantDictionary<FamilyId, ConstantList<FamilyFilter>> _orderedFamilyFiltersByInstanceFilter;

    // _referencedObjectFilterByPropertyFilter - maps a reference property filter to a reference filter
    private readonly ConstantDictionary<FamilyId, FamilyId> _referencedObjectFilterByPropertyFilter;

    // _currentLevelObjectFilters - contains IDs of referenced object filters that filter objects for the current level
    private readonly ConstantSet<FamilyId> _currentLevelObjectFilters;

    /// <summary>
    /// Creates a new communication tree for old building and level filters
    /// </summary>
    /// <param name="fieldReplacements">
    /// A set of functions to convert property filter ids and instance filter ids
    /// </param>
    /// <param name="familyFilters">
    /// A list of all family filters
    /// </param>
    /// <param name="propertyFilters">
    /// A list of all property filters
    /// </param>
    /// <param name="referencedObjectFilters">
    /// A list of all referenced object filters
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="fieldReplacements"/> is <see langword="null"/>
    /// </exception>
    /// <exception cref="ArgumentException">
    /// <paramref name="familyFilters"/> or <paramref name="propertyFilters"/>
    /// or <paramref name="referencedObjectFilters"/> is not initialized
    /// </exception>
    internal OldBuildingAndLevelFilterTree(
        OldBuildingAndLevelFieldReplacements fieldReplacements,
        ReadOnlyList<FamilyFilter> familyFilters,
        ReadOnlyList<PropertyFilter> propertyFilters,
        ReadOnlyList<ReferencedObjectFilter> referencedObjectFilters)
    {
        // The list arguments are structs, so they cannot be null. Instead they are checked for a
        // default, uninitialized value before anything is enumerated.
        Guard.ThrowIf.Argument.IsNull(fieldReplacements, nameof(fieldReplacements));
        Guard.ThrowIf.Argument.IsStructNotInitialized(familyFilters.IsValid, nameof(familyFilters));
        Guard.ThrowIf.Argument.IsStructNotInitialized(propertyFilters.IsValid, nameof(propertyFilters));
        Guard.ThrowIf.Argument.IsStructNotInitialized(referencedObjectFilters.IsValid, nameof(referencedObjectFilters));

        // The order matters here. The first two calls produce the property filter and facade
        // lookups that IndexReferencedObjectFilters needs, so it must run last.
        _propertyFiltersByFamilyFilter = GroupByFamilyFilter(propertyFilters, out var propertyFilterByFamilyFilter);
        _orderedFamilyFiltersByInstanceFilter = GroupByInstanceFilterInSerialOrder(familyFilters, out var facadeByFamilyFilter);
        _referencedObjectFilterByPropertyFilter = IndexReferencedObjectFilters(
            fieldReplacements,
            referencedObjectFilters,
            propertyFilterByFamilyFilter,
            facadeByFamilyFilter,
            out _currentLevelObjectFilters);
    }

    /// <summary>
    /// Gets the property filters of a family filter in their original order (none when it has none).
    /// </summary>
    internal ConstantList<PropertyFilter> GetPropertyFilters(FamilyId familyFilterId) =>
        _propertyFiltersByFamilyFilter.TryGetValue(familyFilterId, out var propertyFilters) ? propertyFilters : ConstantList<PropertyFilter>.Empty;

    /// <summary>
    /// Gets the family filters of an instance filter (or of a referenced object filter) in their serial order.
    /// </summary>
    internal ConstantList<FamilyFilter> GetFamilyFiltersInSerialOrder(FamilyId instanceFilterId) =>
        _orderedFamilyFiltersByInstanceFilter.TryGetValue(instanceFilterId, out var familyFilters) ? familyFilters : ConstantList<FamilyFilter>.Empty;

    /// <summary>
    /// Gets value indicating whether a referenced object filter stands under the property filter.
    /// </summary>
    internal bool HasReferencedObjectFilter(FamilyId propertyFilterId) =>
        _referencedObjectFilterByPropertyFilter.ContainsKey(propertyFilterId);

    /// <summary>
    /// Gets the referenced object filter under the property filter.
    /// </summary>
    internal bool TryGetReferencedObjectFilter(FamilyId propertyFilterId, out FamilyId referencedObjectFilterId) =>
        _referencedObjectFilterByPropertyFilter.TryGetValue(propertyFilterId, out referencedObjectFilterId!);

    /// <summary>
    /// Gets value indicating whether the referenced object filter filters the objects' current level.
    /// </summary>
    internal bool IsCurrentLevelObjectFilter(FamilyId objectFilterId) =>
        _currentLevelObjectFilters.Contains(objectFilterId);

    // 
    // Utilities
    //

    /// <summary>
    /// Makes a group of property filters and builds a map to it
    /// </summary>
    /// <param name="propertyFilters">
    /// A list of all property filters
    /// </param>
    /// <param name="propertyFilterById">
    /// Receives a map from a property filter ID to a property filter object
    /// </param>
    /// <returns>
    /// A read-only dictionary from a family filter ID to a list of its property filters in the original order
    /// </returns>
    private static ConstantDictionary<FamilyId, ConstantList<PropertyFilter>> GroupByFamilyFilter(
        ReadOnlyList<PropertyFilter> propertyFilters,
        out Dictionary<FamilyId, PropertyFilter> propertyFilterById)
    {
        // Prepare buffers
        propertyFilterById = new Dictionary<FamilyId, PropertyFilter>(propertyFilters.Count);
        // The number of distinct families is not known up front, so no capacity is given, unlike
        // the ID lookup above.
        var builders = new Dictionary<FamilyId, ConstantList<PropertyFilter>.Builder>();

        // Put the list in builders
        foreach (var propertyFilter in propertyFilters)
        {
            // Groups preserve the input order of property filters, because the list is walked once
            // in sequence.
            AddToGroup(builders, propertyFilter.FamilyFilterId, propertyFilter);
            // The indexer overwrites, so a duplicate property filter ID keeps the last filter in
            // this lookup. The grouping above still holds every duplicate.
            propertyFilterById[propertyFilter.Id] = propertyFilter;
        }

        // The builders map is a local variable and is not used after it has been frozen into the
        // result.
        return MoveGroupsToConstant<PropertyFilter>(builders);
    }

    /// <summary>
    /// Makes a group of family filters by instance filter in serial order provided by each family filter
    /// and builds a map to it
    /// </summary>
    /// <param name="familyFilters">
    /// A list of all family filters
    /// </param>
    /// <param name="facadeByFamilyFilter">
    /// Receives a map from a family filter ID to its facade ID
    /// </param>
    /// <returns>
    /// A read-only dictionary from an instance filter ID to a list of family filters in the serial order
    /// defined by family filters
    /// </returns>
    private static ConstantDictionary<FamilyId, ConstantList<FamilyFilter>> GroupByInstanceFilterInSerialOrder(
        ReadOnlyList<FamilyFilter> familyFilters,
        out Dictionary<FamilyId, FamilyFacadeId> facadeByFamilyFilter)
    {
        // Prepare buffers
        facadeByFamilyFilter = new Dictionary<FamilyId, FamilyFacadeId>(familyFilters.Count);
        // The index is stored next to each family filter only so the comparer can break ties. It
        // is discarded once the groups are built.
        var tmp = new (FamilyFilter FamilyFilter, int Index)[familyFilters.Count];
        var builders = new Dictionary<FamilyId, ConstantList<FamilyFilter>.Builder>();

        // Fill the array of temporary objects to sort it
        for (var i = 0; i < familyFilters.Count; ++i)
        {
            var familyFilter = familyFilters[i];
            tmp[i] = (familyFilter, i);
            // A duplicate family filter ID keeps the facade of the last occurrence. Both
            // occurrences still take part in sorting and grouping.
            facadeByFamilyFilter[familyFilter.Id] = familyFilter.FacadeId;
        }

        // Sort the array of temporary objects
        Array.Sort(tmp, (x, y) => CompareSerialNumbers(x, y));

        // Put the list in builders using the sorted array of temporary objects
        foreach (var (familyFilter, _) in tmp)
            AddToGroup(builders, familyFilter.InstanceFilterId, familyFilter);

        // The result holds one list per instance filter, sorted by serial number and then by input
        // position.
        return MoveGroupsToConstant<FamilyFilter>(builders);
    }

    /// <summary>
    /// Compares items by their serial number and index in the original family filter list
    /// </summary>
    /// <param name="x">
    /// The source item in the left side
    /// </param>
    /// <param name="y">
    /// The source item in the right side
    /// </param>
    private static int CompareSerialNumbers((FamilyFilter FamilyFilter, int Index) x, (FamilyFilter FamilyFilter, int Index) y)
    {
        // Serial numbers are compared across all instance filters at once. Grouping afterwards
        // keeps this order within each instance filter, because each group only receives its own
        // items in sorted sequence.
        var result = x.FamilyFilter.SerialNumberInInstanceFilter.CompareTo(y.FamilyFilter.SerialNumberInInstanceFilter);
        if (result == 0)
            result = x.Index.CompareTo(y.Index);
        return result;
    }

    /// <summary>
    /// Makes a map from a property filter ID to a referenced object filter ID
    /// and a set of all filters for the current level
    /// </summary>
    /// <param name="fieldReplacements">
    /// A set of functions to convert property filter ids and instance filter ids
    /// </param>
    /// <param name="referencedObjectFilters">
    /// A list of all referenced object filters
    /// </param>
    /// <param name="propertyFilterById">
    /// A map from a property filter ID to a property filter object
    /// </param>
    /// <param name="facadeByFamilyFilter">
    /// A map from a family filter ID to its facade ID
    /// </param>
    /// <param name="currentLevelObjectFilters">
    /// Receives a set object filters that specify family filters for the current level
    /// </param>
    /// <returns>
    /// A map from a property filter ID to a referenced object filter ID
    /// </returns>
    private static ConstantDictionary<FamilyId, FamilyId> IndexReferencedObjectFilters(
        OldBuildingAndLevelFieldReplacements fieldReplacements,
        ReadOnlyList<ReferencedObjectFilter> referencedObjectFilters,
        ReadOnlyDictionary<FamilyId, PropertyFilter> propertyFilterById,
        ReadOnlyDictionary<FamilyId, FamilyFacadeId> facadeByFamilyFilter,
        out ConstantSet<FamilyId> currentLevelObjectFilters)
    {
        // Prepare buffers
        var builderByPropertyFilters = ConstantDictionary.CreateBuilder<FamilyId, FamilyId>(referencedObjectFilters.Count);
        // The number of current-level filters is not known in advance, so the set starts empty and
        // grows as filters are added.
        var builderForCurrentLevelObjectFilters = ConstantSet.CreateBuilder<FamilyId>(0);

        foreach (var referencedObjectFilter in referencedObjectFilters)
        {
            // Fill map fom a property filter to a reference filter
            var propertyFilterId = referencedObjectFilter.PropertyFilterId;
            // The indexer overwrites an existing key. If several referenced object filters name
            // the same property filter, the last one in the list wins.
            builderByPropertyFilters[propertyFilterId] = referencedObjectFilter.Id;

            // Grab a facade for this reference filter
            if (propertyFilterById.TryGetValue(propertyFilterId, out var propertyFilter) &&
                facadeByFamilyFilter.TryGetValue(propertyFilter.FamilyFilterId, out var facadeId))
            {
                // If the reference attribute is a current level reference, put it into the set
                if (fieldReplacements.IsCurrentLevelReference(facadeId, propertyFilter.PropertyId))
                    builderForCurrentLevelObjectFilters.Add(referencedObjectFilter.Id);
            }
        }

        // Both results are frozen here. The builders are not used after this point.
        currentLevelObjectFilters = builderForCurrentLevelObjectFilters.MoveToConstant();
        return builderByPropertyFilters.MoveToConstant();
    }

    /// <summary>
    /// Puts an item to a group by a given key
    /// </summary>
    /// <typeparam name="T">
    /// Type of items in the group
    /// </typeparam>
    /// <param name="groups">
    /// A map from a group ID to a group list
    /// </param>
    /// <param name="key">
    /// ID of the group the item belongs to
    /// </param>
    /// <param name="item">
    /// An object to be put in the group by the given key
    /// </param>
    private static void AddToGroup<T>(Dictionary<FamilyId, ConstantList<T>.Builder> groups, FamilyId key, T item)
    {
        if (!groups.TryGetValue(key, out var builder))
        {
            // Groups are created only when their first item arrives. A key therefore never maps to
            // an empty list, and an empty input yields an empty dictionary.
            builder = ConstantList.CreateBuilder<T>(0);
            groups.Add(key, builder);
        }

        // Items are appended, so each group keeps the order in which AddToGroup was called for its
        // key.
        builder.Add(item);
    }

    /// <summary>
    /// Moves groups created by <see cref="AddToGroup{T}"/> to a read-only group
    /// </summary>
    /// <typeparam name="T">
    /// Type of items in the group
    /// </typeparam>
    /// <param name="groups">
    /// A map from a group ID to a group list
    /// </param>
    /// <returns>
    /// A frozen map from a group ID to a group list
    /// </returns>
    private static ConstantDictionary<FamilyId, ConstantList<T>> MoveGroupsToConstant<T>(ReadOnlyDictionary<FamilyId, ConstantList<T>.Builder> groups)
    {
        // There is exactly one output entry per group, so the group count is the exact capacity.
        var builder = ConstantDictionary.CreateBuilder<FamilyId, ConstantList<T>>(groups.Count);

        // Each group builder is frozen separately. The items inside a group keep their order, but
        // the order of the keys themselves is not relied on.
        foreach (var (key, value) in groups)
            builder.Add(key, value.MoveToConstant());

        return builder.MoveToConstant();
    }
}
