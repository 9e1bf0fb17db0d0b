/*
 * Assembles a ViewDesignTemplate tree of matchers, instance filters, family filters and property
 * filters from flat source collections that refer to their owners by id. The With* methods store
 * or pre-group each source, and Build runs once, walking down from matchers and ordering each
 * level by its serial number. Property filters can point to a filter by referenced object, which
 * is itself a nested instance filter. Those nested filters are found breadth-first per matcher and
 * then built deepest-first, so each one can link to the ones below it.
 */
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Guards;

namespace Eldeza.DwgViewLayoutTemplate.TemplateDataBuilder;

public sealed class DwgViewTemplateDataBuilder
{
    #region Поля и свойства

    /// <summary>
    /// Held as given and enumerated only inside Build, so a lazy sequence is evaluated at build
    /// time, not when it is passed in.
    /// </summary>
    private IEnumerable<NamedViewTemplateGraphicalLayout> _graphicalLayouts =
        Array.Empty<NamedViewTemplateGraphicalLayout>();

    private IEnumerable<IDwgViewTemplateGraphicalLayoutMatcher> _matchers =
        Array.Empty<IDwgViewTemplateGraphicalLayoutMatcher>();

    /// <summary>
    /// Filled eagerly by the With* call, keyed by owner id; each list keeps its items in input
    /// order.
    /// </summary>
    private ConstantDictionary<InstanceId, List<IDwgViewTemplateInstanceFilter>> _instanceFiltersByOwner =
        ConstantDictionary<InstanceId, List<IDwgViewTemplateInstanceFilter>>.Empty;

    private ConstantDictionary<InstanceId, List<IDwgViewTemplateFamilyFilter>> _familyFiltersByOwner =
        ConstantDictionary<InstanceId, List<IDwgViewTemplateFamilyFilter>>.Empty;

    private ConstantDictionary<InstanceId, List<IDwgViewTemplatePropertyFilter>> _propertyFiltersByOwner =
        ConstantDictionary<InstanceId, List<IDwgViewTemplatePropertyFilter>>.Empty;

    /// <summary>
    /// Keyed by the id of the property filter that owns the referenced-object filter, and looked up
    /// with a property filter's FamilyId.
    /// </summary>
    private ConstantDictionary<FamilyId, IDwgViewTemplateFilterByReferencedObject>
        _referencedObjectsFiltersByPropertyFilterId = ConstantDictionary<FamilyId,
            IDwgViewTemplateFilterByReferencedObject>.Empty;

    private bool _alreadyBuilt;

    #endregion

    #region Инициализация

    /// <summary>
    /// Each With* call replaces what an earlier call of the same method set. They can come in any
    /// order, and anything not set stays empty.
    /// </summary>
    public DwgViewTemplateDataBuilder WithGraphicalLayouts(IEnumerable<NamedViewTemplateGraphicalLayout> layouts)
    {
        Guard.ThrowIf.Argument.IsNull(layouts);
        _graphicalLayouts = layouts;
        return this;
    }

    public DwgViewTemplateDataBuilder WithGraphicalLayoutMatchers(
        IEnumerable<IDwgViewTemplateGraphicalLayoutMatcher> matchers)
    {
        Guard.ThrowIf.Argument.IsNull(matchers);
        _matchers = matchers;
        return this;
    }

    public DwgViewTemplateDataBuilder WithInstanceFilters(IEnumerable<IDwgViewTemplateInstanceFilter> instanceFilters)
    {
        Guard.ThrowIf.Argument.IsNull(instanceFilters);
        _instanceFiltersByOwner = GroupItems(instanceFilters, filter => filter.GraphicalLayoutMatcherId);
        return this;
    }

    public DwgViewTemplateDataBuilder WithFamilyFilters(IEnumerable<IDwgViewTemplateFamilyFilter> familyFilters)
    {
        Guard.ThrowIf.Argument.IsNull(familyFilters);
        _familyFiltersByOwner = GroupItems(familyFilters, filter => filter.OwningInstanceFilterId);
        return this;
    }

    public DwgViewTemplateDataBuilder WithPropertyFilters(IEnumerable<IDwgViewTemplatePropertyFilter> propertyFilters)
    {
        Guard.ThrowIf.Argument.IsNull(propertyFilters);
        _propertyFiltersByOwner = GroupItems(propertyFilters, filter => filter.OwningFamilyFilterId);
        return this;
    }

    public DwgViewTemplateDataBuilder WithFiltersByReferencedObject(
        IEnumerable<IDwgViewTemplateFilterByReferencedObject> propertyByReferencedObjectFilters)
    {
        Guard.ThrowIf.Argument.IsNull(propertyByReferencedObjectFilters);
        _referencedObjectsFiltersByPropertyFilterId =
            propertyByReferencedObjectFilters.ToConstantDictionary(f => f.FilterByPropertyId);
        return this;
    }

    #endregion

    public ViewDesignTemplate Build(ProductId productId, string productName)
    {
        Guard.ThrowIf.Argument.IsNull(productName);
        // The flag is set before any building happens, so a Build that throws partway still blocks
        // a second attempt on this builder.
        if (_alreadyBuilt)
            Guard.ThrowHelper.ThrowInvalidOperationException("Dwg view template has already been built");
        _alreadyBuilt = true;

        var graphicalLayoutMatchers = BuildGraphicalLayoutMatchers();

        return new(productId, productName, graphicalLayoutMatchers);
    }

    /// <summary>
    /// Buckets items by the selector's key, creating each bucket's list on first use, so items keep
    /// their input order within a bucket. Empty input yields an empty dictionary.
    /// </summary>
    private static ConstantDictionary<TId, List<TValue>> GroupItems<TId, TValue>(IEnumerable<TValue> items,
        Func<TValue, TId> groupSelector)
    {
        var result = ConstantDictionary.CreateBuilder<TId, List<TValue>>();
        foreach (var item in items)
        {
            var key = groupSelector(item);
            var values = result.GetOrAdd(key, () => new());
            values.Add(item);
        }

        return result.MoveToConstant();
    }

    private ConstantList<DwgViewTemplateGraphicalLayoutMatcher> BuildGraphicalLayoutMatchers()
    {
        // Built once per Build call and shared by every matcher below.
        var graphicalLayouts = BuildGraphicalLayouts();
        var result = ConstantList.CreateBuilder<DwgViewTemplateGraphicalLayoutMatcher>();
        // Matchers come out in SerialNumberInViewTemplate order. A matcher whose GraphicalLayoutId
        // is not a key of graphicalLayouts is dropped, although its instance filters are built
        // before that check.
        foreach (var matcher in _matchers.OrderBy(matcher => matcher.SerialNumberInViewTemplate))
        {
            var instanceFilters = BuildInstanceFilters(matcher.FamilyId);
            if (graphicalLayouts.TryGetValue(matcher.GraphicalLayoutId, out var graphicalLayout))
            {
                DwgViewTemplateGraphicalLayoutMatcher item = new(new DwgViewTemplateGraphicalLayoutMatcherId(matcher.FamilyId), matcher.GraphicalLayoutId,
                    graphicalLayout.Name, graphicalLayout.Family.GraphicalLayoutKind, instanceFilters);
                result.Add(item);
            }
        }

        return result.MoveToConstant();
    }

    /// <summary>
    /// A matcher's GraphicalLayoutId must equal the bottom instance id of the layout family's
    /// FamilyId to find its layout.
    /// </summary>
    private ConstantDictionary<ProductInstanceId, NamedViewTemplateGraphicalLayout> BuildGraphicalLayouts() =>
        _graphicalLayouts.ToConstantDictionary(layout => layout.Family.FamilyId.GetBottomInstanceId());

    private ConstantList<DwgViewTemplateInstanceFilter> BuildInstanceFilters(FamilyId matcherId)
    {
        // Instance filters are grouped by GraphicalLayoutMatcherId, so the matcher's FamilyId,
        // made untyped, is the lookup key.
        if (!_instanceFiltersByOwner.TryGetValue(matcherId.AsUntyped(), out var filters))
            return ConstantList<DwgViewTemplateInstanceFilter>.Empty;
        // Example: instance filter A owns family filter F1, whose property filter P1 has
        // referenced filter R1, and R1 owns F2 with P2 referencing R2. The walk pushes R1 and then
        // R2, so R2 is built first and stored under P2. R1 is built next and finds R2 through P2,
        // and finally A finds R1 through P1.
        var filtersByReferencedObjects = GetOrderedRecursiveFilters(filters);
        var referencedObjectsFilters = GetReferencedObjectFilters(filtersByReferencedObjects);
        var result = ConstantList.CreateBuilder<DwgViewTemplateInstanceFilter>();
        // Only the matcher's own filters are emitted here. Referenced-object filters appear only
        // inside the property filters that point to them.
        foreach (var filter in filters.OrderBy(f => f.SerialNumberInGraphicalLayoutMatcher))
        {
            DwgViewTemplateInstanceFilter item = new(new DwgViewTemplateInstanceFilterId(filter.FamilyId), filter.Name,
                BuildFamilyFilters(filter.FamilyId, referencedObjectsFilters));
            result.Add(item);
        }

        return result.MoveToConstant();
    }

    private ConstantList<DwgViewTemplateFamilyFilter> BuildFamilyFilters(FamilyId ownerId,
        ReadOnlyDictionary<FamilyId, DwgViewTemplateInstanceFilter> referencedObjectFilters)
    {
        // Works for both top-level and referenced-object instance filters, because both look up
        // their family filters by their own FamilyId.
        if (!_familyFiltersByOwner.TryGetValue(ownerId.AsUntyped(), out var filters))
            return ConstantList<DwgViewTemplateFamilyFilter>.Empty;
        var result = ConstantList.CreateBuilder<DwgViewTemplateFamilyFilter>();
        foreach (var filter in filters.OrderBy(f => f.SerialNumberInInstanceFilter))
        {
            DwgViewTemplateFamilyFilter item = new(
                new DwgViewTemplateFamilyFilterId(filter.FamilyId),
                filter.SelectedFamilyFacadeId,
                filter.FamilyCondition,
                new(filter.FamilyLocation, filter.FamilyLocationLevel),
                filter.AbsenceFamilyLocation,
                BuildPropertyFilters(filter.FamilyId, referencedObjectFilters));
            result.Add(item);
        }

        return result.MoveToConstant();
    }

    private ConstantSet<DwgViewTemplatePropertyFilter> BuildPropertyFilters(FamilyId ownerId,
        ReadOnlyDictionary<FamilyId, DwgViewTemplateInstanceFilter> referencedObjectFilters)
    {
        if (!_propertyFiltersByOwner.TryGetValue(ownerId.AsUntyped(), out var filters))
            return ConstantSet<DwgViewTemplatePropertyFilter>.Empty;
        var result = ConstantSet.CreateBuilder<DwgViewTemplatePropertyFilter>();
        // Unlike the other levels, property filters are not ordered by serial number, because the
        // result is a set.
        foreach (var filter in filters)
        {
            result.Add(GetFilterByProperty(filter, referencedObjectFilters));
        }

        return result.MoveToConstant();
    }

    private static DwgViewTemplatePropertyFilter GetFilterByProperty(IDwgViewTemplatePropertyFilter propertyFilter,
        ReadOnlyDictionary<FamilyId, DwgViewTemplateInstanceFilter> referencedObjectFilters)
    {
        // None when the property filter has no referenced-object filter in the dictionary handed
        // down.
        Optional<DwgViewTemplateInstanceFilter> filterByReferencedObject =
            referencedObjectFilters.TryGetValue(propertyFilter.FamilyId, out var instanceFilter)
                ? instanceFilter
                : Optional<DwgViewTemplateInstanceFilter>.None;
        return new(
            new DwgViewTemplatePropertyFilterId(propertyFilter.FamilyId),
            propertyFilter.PropertyId,
            propertyFilter.Expression,
            propertyFilter.PropertyFilterConditions.ToConstantList(),
            filterByReferencedObject);
    }

    /// <summary>
    /// Breadth-first walk from the given instance filters through family filters and property
    /// filters to referenced-object filters. Each referenced-object filter found is pushed and then
    /// queued, so that its own family filters are searched too.
    /// </summary>
    private Stack<IDwgViewTemplateFilterByReferencedObject> GetOrderedRecursiveFilters(
        ReadOnlyList<IDwgViewTemplateInstanceFilter> filters)
    {
        Stack<IDwgViewTemplateFilterByReferencedObject> orderedRecursiveFilters = new();
        Queue<InstanceId> filterIdsToCheck = new();
        foreach (var filter in filters)
            filterIdsToCheck.Enqueue(filter.FamilyId.AsUntyped());
        while (filterIdsToCheck.TryDequeue(out var filterId))
        {
            // An instance filter with no family filters adds nothing and ends that branch.
            if (!_familyFiltersByOwner.TryGetValue(filterId, out var familyFilters))
                continue;
            foreach (var familyFilter in familyFilters)
            {
                PushOrderedRecursiveFilters(familyFilter, orderedRecursiveFilters, filterIdsToCheck);
            }
        }

        return orderedRecursiveFilters;
    }

    private void PushOrderedRecursiveFilters(IDwgViewTemplateFamilyFilter familyFilter,
        Stack<IDwgViewTemplateFilterByReferencedObject> orderedRecursiveFilters,
        Queue<InstanceId> filterIdsToCheck)
    {
        // A family filter with no property filters can reference nothing.
        if (!_propertyFiltersByOwner.TryGetValue(familyFilter.FamilyId.AsUntyped(), out var propertyFilters))
            return;
        foreach (var propertyFilter in propertyFilters)
        {
            var familyId = propertyFilter.FamilyId;
            // Only property filters that have a registered referenced-object filter lead further
            // down.
            if (_referencedObjectsFiltersByPropertyFilterId.TryGetValue(familyId, out var objectFilter))
            {
                orderedRecursiveFilters.Push(objectFilter);
                // The referenced filter's FamilyId is queued as an owner id, so its family filters
                // are visited on a later pass of the queue.
                filterIdsToCheck.Enqueue(objectFilter.FamilyId.AsUntyped());
            }
        }
    }

    private ReadOnlyDictionary<FamilyId, DwgViewTemplateInstanceFilter> GetReferencedObjectFilters(
        Stack<IDwgViewTemplateFilterByReferencedObject> orderedRecursiveFilters)
    {
        // Popping returns the most recently found, deepest filters first. When a filter is built,
        // the filters it references are therefore already in result, which is passed into
        // BuildFamilyFilters.
        Dictionary<FamilyId, DwgViewTemplateInstanceFilter> result = new(orderedRecursiveFilters.Count);
        while (orderedRecursiveFilters.TryPop(out var filter))
        {
            DwgViewTemplateInstanceFilter item = new(
                new DwgViewTemplateInstanceFilterId(filter.FamilyId),
                filter.Name,
                BuildFamilyFilters(filter.FamilyId, result));
            // Stored under the owning property filter's id, which is the key GetFilterByProperty
            // uses. Dictionary.Add throws if the same property filter id is reached twice within
            // one matcher.
            result.Add(filter.FilterByPropertyId, item);
        }

        return result;
    }
}
