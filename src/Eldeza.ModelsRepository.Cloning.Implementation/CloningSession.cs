/*
 * Tracks one cloning pass into a destination repository. Each source object is either returned as
 * its earlier clone, restored from a deprecated counterpart already in the destination, or created
 * anew, and every result is recorded as a pair in a clone map. RestoreOrCloneRootObject chooses
 * between restoring and cloning for roots, and CloneObject then creates nested objects under a
 * destination root. Recording a pair through AddClonePair also strips deprecated-facade families
 * from the destination object and remembers its id. That id set later decides how nested objects
 * under that root are created.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Cloning.Data;
using Eldeza.ModelsRepository.CloneComparer;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Cloning.Implementation
{
    /// <summary>
    /// Keeps mutable per-session state in a plain HashSet and CloneMap, with no locking around
    /// either.
    /// </summary>
    internal sealed class CloningSession : ICloningSession
    {
        private readonly IObjectInstanceCreator _objectInstanceCreator;
        private readonly ICloningRepositoryAccess _destinationRepository;
        private readonly ICloneObjectsTranslator<IReadWriteRepositoryRootObject> _cloneObjectsTranslator;
        private readonly IConcurrentDeprecatableRestorer _deprecatableRestorer;
        private readonly ReimportStrategyMap _reimportStrategyMap;
        /// <summary>
        /// Families whose facade id equals this value are removed from an object's Families
        /// collection when the object is recorded while still deprecated.
        /// </summary>
        private readonly FamilyFacadeId _deprecatedFacadeId;
        /// <summary>
        /// When true, root objects from another connection are created without passing the source
        /// model to the creator, the same way as same-connection roots.
        /// </summary>
        private readonly bool _forceGeneratingNewId;
        /// <summary>
        /// Ids of destination objects recorded in this session; CloneObject checks it to tell
        /// whether a destination root was created or registered here.
        /// </summary>
        private readonly HashSet<RepositoryObjectId> _clonedObjectIds = new HashSet<RepositoryObjectId>();
        private readonly CloneMap _cloneMap = new CloneMap();

        internal CloningSession(IObjectInstanceCreator objectInstanceCreator,
                                IConcurrentObjectCloneComparerProvider cloneComparerProvider,
                                IConcurrentObjectCloneTranslatorProvider cloneTranslatorProvider,
                                ICloningRepositoryAccess destinationRepositoryAccess,
                                IConcurrentDeprecatableRestorer deprecatableRestorer,
                                ReimportStrategyMap reimportStrategyMap,
                                FamilyFacadeId deprecatedFacadeId,
                                bool forceGeneratingNewId)
        {
            ThrowIf.Argument.IsNull(reimportStrategyMap, nameof(reimportStrategyMap));
            ThrowIf.Argument.IsNull(deprecatedFacadeId, nameof(deprecatedFacadeId));
            ThrowIf.Argument.IsNull(deprecatableRestorer, nameof(deprecatableRestorer));
            ThrowIf.Argument.IsNull(cloneTranslatorProvider, nameof(cloneTranslatorProvider));
            ThrowIf.Argument.IsNull(cloneComparerProvider, nameof(cloneComparerProvider));
            ThrowIf.Argument.IsNull(destinationRepositoryAccess, nameof(destinationRepositoryAccess));
            ThrowIf.Argument.IsNull(objectInstanceCreator, nameof(objectInstanceCreator));

            _forceGeneratingNewId = forceGeneratingNewId;
            _deprecatedFacadeId = deprecatedFacadeId;
            _reimportStrategyMap = reimportStrategyMap;
            _deprecatableRestorer = deprecatableRestorer;
            _destinationRepository = destinationRepositoryAccess;
            _objectInstanceCreator = objectInstanceCreator;

            // Root objects of any access state are gathered here, so deprecated ones can also be
            // matched by the translator and later restored.
            var destinationModels = destinationRepositoryAccess.GetRootObjects<IReadWriteRepositoryRootObject>(ObjectAccessStrategy.Any)
                .ToConstantList();
            _cloneObjectsTranslator = new CloneObjectsTranslator<IReadWriteRepositoryRootObject>(destinationModels,
                                                                                                 cloneComparerProvider,
                                                                                                 cloneTranslatorProvider);
        }

        public ICloneMap CloneMap => _cloneMap;

        internal IEnumerable<ClonePair> GetClonedPairs()
        {
            return _cloneMap.GetClonedPairs();
        }

        public IRepositoryRootObject RestoreOrCloneRootObject(IReadOnlyRepositoryRootObject sourceModel)
        {
            ThrowIf.Argument.IsNull(sourceModel, nameof(sourceModel));

            // A source already handled in this session returns its recorded destination, so
            // repeated calls yield one destination per source id.
            if (CloneMap.TryGetClone(sourceModel.Id.DataObjectId, out IReadWriteRepositoryRootObject? existingClone)) {
                return existingClone;
            }

            // Restoring applies only when the source comes from a different connection (tokens
            // compared by reference), the translator finds a destination counterpart, and that
            // counterpart is deprecated. Every other case falls through to cloning.
            if (!ReferenceEquals(_destinationRepository.ConnectionToken,
                                 sourceModel.GetObjectReflection().ConnectionToken) &&
                _cloneObjectsTranslator.TryTranslateRootObject(sourceModel, out IReadWriteRepositoryRootObject destinationRootObject) &&
                destinationRootObject.IsDeprecated()) {
                return RestoreRootObject(destinationRootObject, sourceModel);
            }

            return CloneRootObject(sourceModel);
        }

        /// <summary>
        /// Reuses a deprecated destination root instead of creating a new one. The reimport
        /// strategy registered for its id decides whether it is recorded as a plain clone, or first
        /// restored with its nested objects and then recorded as translated.
        /// </summary>
        private IRepositoryRootObject RestoreRootObject(IReadWriteRepositoryRootObject destinationRootObject, IReadOnlyRepositoryRootObject sourceModel)
        {
            var rootObjectAsDeprecatable = destinationRootObject as IDeprecatable;
            // A root reaching this point must implement IDeprecatable, because the restorer takes
            // that view; otherwise this throws.
            ThrowIf.Variable.IsNull(rootObjectAsDeprecatable, nameof(rootObjectAsDeprecatable));

            // Strategy values other than the two handled here end in ArgumentOutOfRangeException.
            switch (_reimportStrategyMap.GetStrategyOrThrow(destinationRootObject.Id)) {
                case ReimportStrategy.Reimport:
                    // The object may still be deprecated here, in which case AddClonePair removes
                    // its deprecated-facade families while recording it.
                    AppendClonedPair(sourceModel, destinationRootObject);
                    break;
                case ReimportStrategy.ReimportWithTransparentDeprecatedRestore:
                    // Restore runs before the pair is added, so the restorer's changes are already
                    // in place when AddClonePair checks IsDeprecated.
                    _deprecatableRestorer.Restore(_destinationRepository,
                                                  rootObjectAsDeprecatable,
                                                  DeprecatableRestoringStrategy.WithNested);
                    AppendTranslatedPair(sourceModel, destinationRootObject);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("reimportStrategy");
            }

            return destinationRootObject;
        }

        public IRepositoryRootObject CloneRootObject(IReadOnlyRepositoryRootObject sourceModel)
        {
            ThrowIf.Argument.IsNull(sourceModel, nameof(sourceModel));

            // Repeating the map check here keeps direct callers of CloneRootObject from creating a
            // second destination object for the same source id.
            if (CloneMap.ContainsCloneOf(sourceModel.Id.DataObjectId)) {
                return CloneMap.GetClone<IReadWriteRepositoryRootObject>(sourceModel);
            }

            var sourceReflection = sourceModel.GetObjectReflection();
            // A source on the same connection, or any source when _forceGeneratingNewId is set,
            // gets a root created from the write interface type alone. Only a root from a
            // different connection, with the flag off, is created with the source model passed to
            // the creator.
            var destinationRootObject = ReferenceEquals(_destinationRepository.ConnectionToken,
                                                        sourceModel.GetObjectReflection().ConnectionToken) ||
                                        _forceGeneratingNewId
                ? _objectInstanceCreator.CreateRootObject(_destinationRepository,
                                                          sourceReflection.DataDescriptor.WriteIfaceType)
                : _objectInstanceCreator.CreateRootObject(_destinationRepository,
                                                          sourceReflection.DataDescriptor.WriteIfaceType,
                                                          sourceModel);
            // Recording the pair puts the new root's id into _clonedObjectIds, which CloneObject
            // checks for the objects nested under it.
            AppendClonedPair(sourceModel, destinationRootObject);
            return destinationRootObject;
        }

        public IReadWriteRepositoryObject CloneObject(IReadWriteRepositoryRootObject destinationOwnerRoot, IReadOnlyRepositoryObject sourceObject)
        {
            ThrowIf.Argument.IsNull(sourceObject, nameof(sourceObject));
            ThrowIf.Argument.IsNull(destinationOwnerRoot, nameof(destinationOwnerRoot));

            if (CloneMap.ContainsCloneOf(sourceObject.Id.DataObjectId)) {
                return CloneMap.GetClone<IReadWriteRepositoryObject>(sourceObject);
            }

            var writeIfaceType = sourceObject.GetObjectReflection().DataDescriptor.WriteIfaceType;
            // For example, a nested object from another connection, placed under a root created in
            // this session, is created with the source object passed in. The same object under a
            // root that already existed in the destination, or coming from the same connection, is
            // created from the type alone.
            var destinationObject = IsItNecessaryToKeepModelObjectId(destinationOwnerRoot, sourceObject)
                ? _objectInstanceCreator.CreateObject(destinationOwnerRoot, writeIfaceType, sourceObject)
                : _objectInstanceCreator.CreateObject(destinationOwnerRoot, writeIfaceType);
            AppendClonedPair(sourceObject, destinationObject);
            return destinationObject;
        }

        /// <summary>
        /// Marks the pair as CloneObjectType.ClonedObject; AppendTranslatedPair differs only in
        /// marking it TranslatedObject.
        /// </summary>
        public void AppendClonedPair(IReadOnlyRepositoryObject sourceObject, IReadWriteRepositoryObject clonedObject)
        {
            ThrowIf.Argument.IsNull(clonedObject, nameof(clonedObject));
            ThrowIf.Argument.IsNull(sourceObject, nameof(sourceObject));

            var clonePair = new ClonePair(sourceObject, clonedObject, CloneObjectType.ClonedObject);
            AddClonePair(clonePair);
        }

        public void AppendTranslatedPair(IReadOnlyRepositoryObject sourceObject, IReadWriteRepositoryObject clonedObject)
        {
            ThrowIf.Argument.IsNull(clonedObject, nameof(clonedObject));
            ThrowIf.Argument.IsNull(sourceObject, nameof(sourceObject));

            var clonePair = new ClonePair(sourceObject, clonedObject, CloneObjectType.TranslatedObject);
            AddClonePair(clonePair);
        }

        /// <summary>
        /// The destination is cleaned of deprecated-facade families before the pair enters the map,
        /// and its id is then added to _clonedObjectIds; a duplicate id leaves the set unchanged.
        /// </summary>
        private void AddClonePair(ClonePair clonedPair)
        {
            UnmakeObjectDeprecatedIfNeeded(clonedPair.ClonedObject);
            _cloneMap.AddClonePair(clonedPair);
            _clonedObjectIds.Add(clonedPair.ClonedObject.Id.DataObjectId);
        }

        private bool IsItNecessaryToKeepModelObjectId(IReadWriteRepositoryRootObject destinationModel, IReadOnlyRepositoryObject sourceObject)
        {
            // True only when the two objects are on different repository connections and the
            // destination root was recorded in this session.
            return !destinationModel.GetObjectReflection().BelongToSameRepositoryConnection(sourceObject.GetObjectReflection())
                   && _clonedObjectIds.Contains(destinationModel.Id.DataObjectId);
        }

        public bool TryGetTranslatedRootObject(
            IReadOnlyRepositoryRootObject sourceRootObject,
            [MaybeNullWhen(false)] out IReadWriteRepositoryRootObject translatedRootObject)
        {
            ThrowIf.Argument.IsNull(sourceRootObject, nameof(sourceRootObject));

            // Unlike RestoreOrCloneRootObject, a deprecated counterpart counts as not found here,
            // so true means a live translation. On false caused by deprecation,
            // translatedRootObject still holds the deprecated object.
            return _cloneObjectsTranslator.TryTranslateRootObject(sourceRootObject, out translatedRootObject) &&
                   !translatedRootObject.IsDeprecated();
        }

        public bool TryGetTranslatedObject(
            IReadOnlyRepositoryObject sourceObject,
            [MaybeNullWhen(false)] out IReadOnlyRepositoryObject translatedObject)
        {
            ThrowIf.Argument.IsNull(sourceObject, nameof(sourceObject));
            // Delegates directly, with no deprecation filter for non-root objects.
            return _cloneObjectsTranslator.TryGetTranslatedObject(sourceObject, out translatedObject);
        }

        /// <summary>
        /// Returns at once for a non-deprecated object; otherwise removes from its Families
        /// collection each family whose facade id equals _deprecatedFacadeId.
        /// </summary>
        private void UnmakeObjectDeprecatedIfNeeded(IReadWriteRepositoryObject destination)
        {
            if (!destination.IsDeprecated()) {
                return;
            }

            var destinationReflection = destination.GetObjectReflection();
            // Matches are collected first and removed in a second loop, so the reference
            // collection is not changed while it is being enumerated.
            var facadesForRemoving = new List<IFamily>();
            foreach (var destinationFamily in destinationReflection.GetCollectionReferences<IFamily>(ProductDataFieldIds.Families)) {
                if (destinationFamily.FamilyDescription.FacadeId != _deprecatedFacadeId) {
                    continue;
                }

                facadesForRemoving.Add(destinationFamily);
            }

            foreach (var facade in facadesForRemoving) {
                destinationReflection.RemoveFromReferenceCollection(ProductDataFieldIds.Families, facade);
            }
        }
    }
}
