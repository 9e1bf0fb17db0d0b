/*
 * Maps instance ids to CAD object ids, and object ids to their view representations, so lookups
 * can go either way between model instances and drawing objects. Both maps are concurrent
 * dictionaries updated together. TryAdd fills the instance map first and then the representation
 * map. Remove goes through the representation map to drop the matching instance entry.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using NonBlocking;
using Prisarix.CadInterop.Objects.Primitives;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.CadViewEntities;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentDwgViewDocumentObjectIdMap:
  IConcurrentDwgViewDocumentObjectIdMap, IConcurrentReadOnlyDwgViewDocumentObjectIdMap
{
  private readonly ConcurrentDictionary<InstanceId, ObjectId> _instanceIdToObjectIdMap =
    new ConcurrentDictionary<InstanceId, ObjectId>();
  private readonly ConcurrentDictionary<ObjectId, IViewRepresentation> _objectIdToViewRepresentationMap =
    new ConcurrentDictionary<ObjectId, IViewRepresentation>();

  /// <summary>
  /// This indexer has no not-found result. TryGetObjectId reports a missing id with false instead.
  /// </summary>
  public ObjectId this[InstanceId instanceId] => _instanceIdToObjectIdMap[instanceId];
  public IEnumerable<InstanceId> InstanceIds => _instanceIdToObjectIdMap.Keys;
  public IEnumerable<IViewRepresentation> ViewRepresentations => _objectIdToViewRepresentationMap.Values;

  public bool ContainsInstanceId(InstanceId instanceId)
  {
    return _instanceIdToObjectIdMap.ContainsKey(instanceId);
  }

  public bool TryGetObjectId(InstanceId instanceId, out ObjectId objectId)
  {
    return _instanceIdToObjectIdMap.TryGetValue(instanceId, out objectId);
  }

  /// <summary>
  /// This is the reverse lookup through the representation map. The id comes from the
  /// representation itself, so it is typed, unlike the untyped keys of the instance map.
  /// </summary>
  public bool TryGetInstanceId(ObjectId objectId, out ProductInstanceOrFamilyId instanceId)
  {
    instanceId = default;

    if (!_objectIdToViewRepresentationMap.TryGetValue(objectId, out IViewRepresentation? viewRepresentation))
    {
      return false;
    }

    instanceId = viewRepresentation.Id;
    return true;
  }

  /// <summary>
  /// Succeeds only when the instance id maps to an object id that also has a representation.
  /// Otherwise the out value is null.
  /// </summary>
  public bool TryGetViewRepresentationIfTopmost(
    InstanceId instanceId, [MaybeNullWhen(false)] out IViewRepresentation viewRepresentation)
  {
    viewRepresentation = null;

    if (_instanceIdToObjectIdMap.TryGetValue(instanceId, out ObjectId oid) &&
        _objectIdToViewRepresentationMap.TryGetValue(oid, out viewRepresentation))
    {
      return true;
    }

    return false;
  }

  public bool TryAdd(ObjectId objectId, IViewRepresentation viewRepresentation)
  {
    Guard.ThrowIf.Argument.IsNull(viewRepresentation, nameof(viewRepresentation));

    // The instance-map insert decides the result: a duplicate instance id returns false and leaves
    // both maps untouched.
    if (_instanceIdToObjectIdMap.TryAdd(viewRepresentation.Id.AsUntyped(), objectId))
    {
      bool addedToBothDictionaries =
        _objectIdToViewRepresentationMap.TryAdd(objectId, viewRepresentation);

      // If the object id already had a representation, the new instance entry remains in the
      // instance map and this guard throws.
      Guard.ThrowIf.Postcondition.Failed(addedToBothDictionaries, "!addedToBothDictionaries");

      return true;
    }

    return false;
  }

  public void Remove(ObjectId objectId)
  {
    // An unknown object id is ignored. The instance entry is found through the id of the
    // representation that was removed.
    if (_objectIdToViewRepresentationMap.TryRemove(objectId,
      out IViewRepresentation? viewRepresentation))
    {
      _instanceIdToObjectIdMap.TryRemove(viewRepresentation.Id.AsUntyped(), out _);
    }
  }
}
