/*
 * Supplies the facade of a repository family for each FamilyId and works out which built facades
 * must be rebuilt after repository events. BuildData reads the family and records its id in
 * _idSet. For a custom family it also records the id under its description id in
 * _customFamilyIdsByDescriptionId. InvalidateInput uses those records to map events back to built
 * ids. It reacts to instance property changes, to changes in a custom description's
 * CustomProperties collection and to changes of a property's valid range, checking each with the
 * subclass's ShouldHandle. It gathers the resulting ids, then expands each through _idSet before
 * invalidating. Writes to the description map happen under _syncRoot.
 */
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.Enumerators;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Pipeline.BimBlocks
{
    public abstract class ConcurrentFamilyFacadeProviderBase :
        IConcurrentCalculationBlock<FamilyId, Functional.Optional<IFamilyFacadeBase>>
    {
        // Fields.
        private readonly IDependency<IConcurrentRepoLastEventsProvider> _repoDependency;
        private readonly IConcurrentRepository _repository;
        private readonly object _syncRoot = new();
        /// <summary>
        /// Holds every family id that BuildData has returned a facade for, keyed by its data object
        /// id and context id, so InvalidateInput can expand a top id through IterateSubContexts
        /// into the recorded ids beneath it.
        /// </summary>
        private readonly ConcurrentInstanceIdSet<FamilyId> _idSet = 
            new(
                id => id.DataObjectId, 
                id => id.ContextId);
        /// <summary>
        /// Each value holds the ids of custom families that BuildData has seen with that
        /// description; it is filled under _syncRoot and read by InvalidateInput to reach every
        /// family sharing a changed description.
        /// </summary>
        private readonly Dictionary<InstanceId, HashSet<FamilyId>> _customFamilyIdsByDescriptionId = new(); //key is the custom family description instance id.

        // Constructors.
        protected ConcurrentFamilyFacadeProviderBase(
            IDependency<IConcurrentRepoLastEventsProvider> repoDependency,
            IConcurrentRepository repository)
        {
            Prisarix.Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
            Prisarix.Guard.ThrowIf.Argument.IsNull(repoDependency, nameof(repoDependency));

            _repoDependency = repoDependency;
            _repository = repository;
        }

        // Methods.
        public void InvalidateInput(
            IChangedInputsProvider changedInputsProvider,
            IDependenciesEvaluator evaluator,
            IOutputInvalidator<FamilyId> invalidator)
        {
            Prisarix.Guard.ThrowIf.Argument.IsNull(invalidator, nameof(invalidator));
            Prisarix.Guard.ThrowIf.Argument.IsNull(evaluator, nameof(evaluator));
            Prisarix.Guard.ThrowIf.Argument.IsNull(changedInputsProvider, nameof(changedInputsProvider));

            //variable caching
            IReadOnlyRepositoryPropertyDescription? property = null;
            IFamilyDescription? family = null;

            // Ids are gathered across all events first and invalidated only after every event has
            // been read.
            TopFamilyIdAggregator idsAggregator = new();
            foreach (var input in changedInputsProvider.GetChangedInputs<Functional.None, IReadOnlyList<RepositoryEvent>>(_repoDependency))
            {
                // A continue inside the switch below moves on to the next event, not the next
                // input.
                foreach (var ev in evaluator.GetData<Functional.None, IReadOnlyList<RepositoryEvent>>(_repoDependency, input).ToReadOnly())
                {
                    switch (ev.EventArgs)
                    {
                        case ReferenceCollectionFieldItemChangedEventArgs collectionChangedEvent:
                        {
                            // The referenced object is wrapped as a FamilyId only for the
                            // ShouldHandle check; the ids actually invalidated come from the
                            // description that owns the collection.
                            FamilyId id = new(collectionChangedEvent.ReferencedObjectId);
                            if (!ShouldHandle(id))
                                continue;

                            // Only a change to a custom description's CustomProperties collection
                            // matches, and only descriptions BuildData has already recorded yield
                            // ids; the list is a copy, so it is enumerated outside the lock.
                            if (TryGetCustomFamilyIds(
                                collectionChangedEvent.ToObjectId,
                                collectionChangedEvent.ToFieldId,
                                out var customFamilyIds)) //retrieve owner custom family from collectionChangedEvent
                            {
                                foreach (var customFamilyId in customFamilyIds)
                                    idsAggregator.AggregateTopId(customFamilyId);
                            }
                            break;
                        }
                        case InstancePropertyChangedEventArgs facadeChangedEvent:
                        {
                            // The family comes from the changed field's id, and that same id is
                            // the one invalidated.
                            if (!ShouldHandle(facadeChangedEvent.FieldId.FamilyId))
                                continue;

                            idsAggregator.AggregateTopId(facadeChangedEvent.FieldId.FamilyId);
                            break;
                        }
                        case PropertyChangedEventArgs propertyChangedEvent:
                        {
                            // A change to a property's valid range affects every recorded custom
                            // family built from the description that owns the property.
                            if (propertyChangedEvent.FieldId == RepositoryPropertyDescriptionDataFieldIds.RangeValidValues)
                            {
                                //variable caching
                                property = null;
                                family = null;

                                //retrieve property description
                                var propertyId = propertyChangedEvent.Id;

                                bool isHandleAble = false;
                                // The else continue also leaves the using block, so an unknown
                                // property, a property without a family, or a non-custom family
                                // disposes the connection and skips the event.
                                using (var readConnection = _repository.ReadConnection())
                                {
                                    if (readConnection.TryGetRepositoryPropertyDescription(propertyId, out property) &&
                                        property.TryGetFamilyDescription(out family) &&
                                        family is IReadOnlyCustomFamilyDescription customFamily)
                                        isHandleAble = ShouldHandle(new FamilyId(customFamily.Id));
                                    else continue;
                                }

                                // The cast holds because isHandleAble can only be true when the
                                // pattern above matched family as a custom description.
                                if (isHandleAble &&
                                    _customFamilyIdsByDescriptionId.TryGetValue(((IReadOnlyCustomFamilyDescription)family).Id, out var customFamilyIds))
                                    foreach (var customFamilyId in customFamilyIds)
                                        idsAggregator.AggregateTopId(customFamilyId);
                            }
                            break;
                        }
                    }
                }
            };
            
            foreach (var familyId in idsAggregator.GetAllTopIds())
            {
                // The invalidator is passed as state to a static lambda, so nothing is captured
                // per top id.
                _idSet.IterateSubContexts(familyId, invalidator, static (id, outputInvalidator) => outputInvalidator.InvalidateOutput(id));
            }
        }

        /// <summary>
        /// Reads the family's facade; the family is remembered for invalidation, a custom one also
        /// under its description. A family the repository does not hold gives none.
        /// </summary>
        public Functional.Optional<IFamilyFacadeBase> BuildData(FamilyId input,
            Functional.Optional<Functional.Optional<IFamilyFacadeBase>> currentResult, IDependenciesEvaluator evaluator)
        {
            Prisarix.Guard.ThrowIf.Argument.IsNull(input, nameof(input));

            using var readConnection = _repository.ReadConnection(false);
            // A missing family returns None before _idSet or the description map is touched, so
            // nothing is recorded for it on this call.
            if (!readConnection.TryGetFamily(input, out var family))
                return Functional.Optional<IFamilyFacadeBase>.None;

            _idSet.AddId(input);
            if (family.FamilyDescription is IReadOnlyCustomFamilyDescription customFamily)
            {
                // The lock makes the get-or-create of the description's set and the add a single
                // step with respect to other builds and to TryGetCustomFamilyIds.
                lock (_syncRoot)
                {
                    if (!_customFamilyIdsByDescriptionId.TryGetValue(customFamily.Id, out var customFamilyIds))
                        _customFamilyIdsByDescriptionId[customFamily.Id] = customFamilyIds = new HashSet<FamilyId>();
                    customFamilyIds.Add(input);
                }
            }

            return new Functional.Optional<IFamilyFacadeBase>(family.As<IFamilyFacadeBase>());
        }

        /// <summary>
        /// Nothing is prefetched; BuildData reads the repository directly.
        /// </summary>
        public void AskForPrefetch(FamilyId input, IPrefetcher evaluator)
        {
            //do nothing
        }

        // Protected methods.
        protected abstract bool ShouldHandle(FamilyId id);

        // Privates.
        private bool TryGetCustomFamilyIds(
            InstanceId target,
            DataReferenceCollectionFieldId fieldId,
            [MaybeNullWhen(false)] out List<FamilyId> customFamilyIds)
        {
            // Assigned first because an out parameter must be set on every path, including the
            // false returns.
            customFamilyIds = null;

            //checks
            if (fieldId != CustomFamilyDescriptionDataFieldIds.CustomProperties)
                return false;

            //thread safe lock
            lock (_syncRoot)
            {
                if (_customFamilyIdsByDescriptionId.TryGetValue(target, out var customFamilyIds_))
                {
                    // A copy is returned so the caller can iterate without holding _syncRoot while
                    // BuildData adds to the same set.
                    customFamilyIds = customFamilyIds_.ToList();
                    return true;
                }
            }

            return false;
        }
    }
}
