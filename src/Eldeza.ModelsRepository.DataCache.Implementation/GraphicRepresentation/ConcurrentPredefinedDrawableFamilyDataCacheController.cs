/*
 * Resolves the cache entry holding drawable data for a predefined family. GetOrAddDataCacheEntry
 * reads the family through a repository read connection and returns null for unknown or
 * non-drawable families. Otherwise it hands off to a builder registered for the exact family type
 * or, failing that, to a type-specific adapter from the drawable-data handler. On the adapter path
 * an existing entry is reused, and a new one is assembled from the family's facade entry and the
 * grip group entries that GetGripGroups supplies.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DataCacheControllers;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache.Implementation.Grips;
using Eldeza.ModelsRepository.DataCache.GraphicRepresentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.BasicData.Grips;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.DataCache.Implementation.GraphicRepresentation;

/// <summary>
/// The container attribute ties each instance to the lifetime scope matching IProjectLifetimeTag.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentPredefinedDrawableFamilyDataCacheController : IConcurrentPredefinedDrawableFamilyDataCacheController
{
  private readonly IConcurrentRepository _repository;
  private readonly IConcurrentFamilyCacheAccessComposition _familyCacheAccessComposition;
  private readonly IConcurrentDrawableFamilyDataCacheHandler _drawableFamilyDataCacheHandler;
  private readonly IConcurrentOldGripGroupDataCacheController _gripGroupDataCacheController;
  /// <summary>
  /// Keyed by each builder's FacadeType and looked up with the family type, so a builder applies
  /// only on an exact type match, not to subtypes.
  /// </summary>
  private readonly IReadOnlyDictionary<System.Type, ISpecificPredefinedDrawableFamilyDataBuilder> _specificBuilders;

  public ConcurrentPredefinedDrawableFamilyDataCacheController(
    IConcurrentRepository repository,
    IConcurrentFamilyCacheAccessComposition familyCacheAccessComposition,
    IConcurrentDrawableFamilyDataCacheHandler drawableFamilyDataCacheHandler,
    IConcurrentOldGripGroupDataCacheController gripGroupDataCacheController,
    IReadOnlyList<ISpecificPredefinedDrawableFamilyDataBuilder> specificBuilders)
  {
    Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
    Guard.ThrowIf.Argument.IsNull(specificBuilders, nameof(specificBuilders));
    Guard.ThrowIf.Argument.IsNull(familyCacheAccessComposition, nameof(familyCacheAccessComposition));
    Guard.ThrowIf.Argument.IsNull(drawableFamilyDataCacheHandler, nameof(drawableFamilyDataCacheHandler));
    Guard.ThrowIf.Argument.IsNull(gripGroupDataCacheController, nameof(gripGroupDataCacheController));

    _repository = repository;
    _familyCacheAccessComposition = familyCacheAccessComposition;
    _drawableFamilyDataCacheHandler = drawableFamilyDataCacheHandler;
    _gripGroupDataCacheController = gripGroupDataCacheController;
    // ToDictionary throws if two builders share a FacadeType, and an empty list sends every family
    // down the adapter path.
    _specificBuilders = specificBuilders.ToDictionary(builder => builder.FacadeType);
  }

  public IDataCacheEntry<IDrawableFamilyData> GetOrAddDataCacheEntry(FamilyId familyId)
  {
    // The connection stays open for the whole method, including the facade and grip group lookups,
    // and is disposed on every return, the early null ones too.
    using var readConnection = _repository.ReadConnection(true);
    if (!readConnection.TryGetPredefinedFamily(familyId, out var family))
      return null;
    var familyType = family.FamilyDescription.FamilyType;
    // Families whose type does not implement IDrawable yield null, just like families the
    // connection does not find.
    if (!typeof(IDrawable).IsAssignableFrom(familyType)) return null;
    if (_specificBuilders.TryGetValue(familyType, out var specificBuilder))
      return specificBuilder.GetOrAddDataCacheEntry(familyId);
    var adapter = _drawableFamilyDataCacheHandler.BuildAdapter(familyType);
    var existingEntry = adapter.TryGetData(family.Id);
    if (existingEntry is not null)
      return existingEntry;
    var facadeEntry = _familyCacheAccessComposition.GetOrAddDataCacheEntry(family.FamilyDescription.FamilyType,
      family.Id);
    var gripGroups = GetGripGroups(family);
    return adapter.PushData(family.Id, gripGroups, facadeEntry);
  }

  private IReadOnlyList<IDataCacheEntry<GripGroup>> GetGripGroups(IReadOnlyPredefinedFamily family)
  {
    // Example: a RootPathId of length 1 gets grip groups from the controller, while a length of 2
    // or more gets an empty list, so the pushed entry carries no grip groups.
    if (family.Id.ContextId.RootPathId.Length > 1)
      return ImmutableArray<IDataCacheEntry<GripGroup>>.Empty;
    return _gripGroupDataCacheController.GetOrAddCacheEntries(family);
  }
}
