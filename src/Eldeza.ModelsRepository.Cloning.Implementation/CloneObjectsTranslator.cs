/*
 * Maps objects from a source repository onto matching objects among a fixed list of destination
 * root objects. A source root is matched by scanning the destination roots that have the same read
 * interface type and testing each with that type's clone comparer. An object inside a root is
 * found by first matching its root and then asking the root type's clone translator for the
 * counterpart. Both kinds of result are cached per source id, misses included, so repeated lookups
 * on one instance are answered from the maps.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.CloneComparer;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.Cloning.Implementation;

internal sealed class CloneObjectsTranslator<TRootObject> : ICloneObjectsTranslator<TRootObject>
    where TRootObject : class, IRepositoryRootObject
{
    private readonly ConstantList<TRootObject> _initialDestinationRootObjects;
    private readonly IConcurrentObjectCloneComparerProvider _cloneComparerProvider;
    private readonly IConcurrentObjectCloneTranslatorProvider _cloneTranslatorProvider;
    /// <summary>
    /// Values may be null: a null entry records that no destination root matched, so the search is
    /// not repeated.
    /// </summary>
    private readonly Dictionary<InstanceId, TRootObject> _translationRootsMap = new();
    private readonly Dictionary<RepositoryObjectId, IReadOnlyRepositoryObject> _translationObjectsMap = new();

    public CloneObjectsTranslator(
        ConstantList<TRootObject> initialDestinationRootObjects,
        IConcurrentObjectCloneComparerProvider cloneComparerProvider,
        IConcurrentObjectCloneTranslatorProvider cloneTranslatorProvider)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(initialDestinationRootObjects.IsValid);
        Guard.ThrowIf.Argument.IsNull(cloneTranslatorProvider);
        Guard.ThrowIf.Argument.IsNull(cloneComparerProvider);

        _initialDestinationRootObjects = initialDestinationRootObjects;
        _cloneComparerProvider = cloneComparerProvider;
        _cloneTranslatorProvider = cloneTranslatorProvider;
    }

    public bool TryTranslateRootObject(IReadOnlyRepositoryRootObject sourceRootObject, [MaybeNullWhen(false)] out TRootObject translatedRootObject)
    {
        Guard.ThrowIf.Argument.IsNull(sourceRootObject);

        // A cached entry answers the call even when it is null, and a cached miss returns false.
        if (_translationRootsMap.TryGetValue(sourceRootObject.Id, out translatedRootObject))
        {
            return translatedRootObject != null;
        }

        translatedRootObject = TryFindDestinationRootObject(sourceRootObject);

        _translationRootsMap.Add(sourceRootObject.Id, translatedRootObject);

        return translatedRootObject != null;
    }

    public bool TryGetTranslatedObject(IReadOnlyRepositoryObject source, [MaybeNullWhen(false)] out IReadOnlyRepositoryObject translatedObject)
    {
        Guard.ThrowIf.Argument.IsNull(source);

        if (_translationObjectsMap.TryGetValue(source.Id.DataObjectId, out translatedObject))
        {
            return translatedObject != null;
        }

        translatedObject = GetTranslatedObject(source);

        _translationObjectsMap.Add(source.Id.DataObjectId, translatedObject);

        return translatedObject != null;
    }

    private TRootObject? TryFindDestinationRootObject(IReadOnlyRepositoryObject sourceRootObject)
    {
        IDataDescriptor dataDescriptor = sourceRootObject.GetObjectReflection().DataDescriptor;

        // Without a comparer for the type no root can match, and the caller caches this null
        // result like any other miss.
        if (!_cloneComparerProvider.TryGetComparer(dataDescriptor.ReadIfaceType, out IConcurrentObjectCloneComparer? comparer))
        {
            return null;
        }

        // The scan is linear in list order and the first root the comparer accepts wins, so when
        // several candidates are equal the earliest one is returned.
        foreach (IReadOnlyRepositoryRootObject item in _initialDestinationRootObjects)
        {
            if (item.GetObjectReflection().DataDescriptor.ReadIfaceType != dataDescriptor.ReadIfaceType)
            {
                continue;
            }

            if (comparer.CompareObjects(sourceRootObject, item))
            {
                return (TRootObject)item;
            }
        }

        return null;
    }

    private IReadOnlyRepositoryObject? GetTranslatedObject(IReadOnlyRepositoryObject source)
    {
        IReadOnlyRepositoryRootObject root = source.GetObjectReflection().GetRootObject();

        // The root is resolved through the root cache, so objects that share a root reuse one root
        // search. If the root is unmatched, the object cannot be translated.
        if (!TryTranslateRootObject(root, out TRootObject? translatedRoot))
        {
            return null;
        }

       IDataDescriptor dataDescriptor = root.GetObjectReflection().DataDescriptor;

        if (!_cloneTranslatorProvider.TryGetTranslator(dataDescriptor.ReadIfaceType, out IConcurrentObjectCloneTranslator? translator))
        {
            // A matched root with no translator is treated as a setup error and throws. Nothing is
            // cached for this source, so a later call throws again.
            throw new ArgumentOutOfRangeException($"No translator for {dataDescriptor.ReadIfaceType}");
        }

        if (!translator.TryTranslateObject((IReadOnlyRepositoryRootObject)translatedRoot, source, out IReadOnlyRepositoryObject? translatedObject))
        {
            return null;
        }

        return translatedObject;
    }
}
