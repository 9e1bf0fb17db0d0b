/*
 * Computes, for each product instance that has a prototype facade, its instance count, and decides
 * which of those counts to rebuild when repository events arrive. The constructor calls FillState,
 * which scans the repository once to collect the data object ids of prototype families and to
 * register existing prototype instances in a context tree keyed by family id. InvalidateInput
 * reads the latest events through the repo-events dependency and routes each one by its event-args
 * type: it grows the family set, invalidates the instances of an affected model, or invalidates
 * every instance registered under a family whose Count changed. BuildData reads one instance's
 * count and registers that instance under its family, so later Count changes can reach it.
 */
using System;
using System.Collections.Generic;
using Eldeza.CollectionsObjectPools;
using Eldeza.Functional;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.Guard;
using Prisarix.Collections.Enumerators;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.ReadOnly.List;


namespace Eldeza.Pipeline.BimBlocks
{
    public sealed class ConcurrentPrototypeCountProvider : IConcurrentPrototypeCountProvider
    {
        public ConcurrentPrototypeCountProvider(
            IDependency<IConcurrentRepoLastEventsProvider> repoDependency,
            IConcurrentRepository repository,
            IInstancesAffectedByModelsProvider instancesAffectedByModelsProvider,
            IDependency<IConcurrentTopInstancesOfProductProvider> topInstancesOfProductDependency)
        {
            Guard.ThrowIf.Argument.IsNull(topInstancesOfProductDependency);
            Guard.ThrowIf.Argument.IsNull(instancesAffectedByModelsProvider);
            Guard.ThrowIf.Argument.IsNull(repository);
            Guard.ThrowIf.Argument.IsNull(repoDependency);
            _repoDependency = repoDependency;
            _repository = repository;
            _instancesAffectedByModelsProvider = instancesAffectedByModelsProvider;
            _topInstancesOfProductDependency = topInstancesOfProductDependency;
            // Runs after every field is assigned, because it reads from the repository and fills
            // _prototypeFamilies and _contextTree before any event can be handled.
            FillState(repository);
        }

        public void InvalidateInput(IChangedInputsProvider changedInputsProvider,
            IDependenciesEvaluator evaluator, IOutputInvalidator<ProductInstanceId> invalidator)
        {
            Guard.ThrowIf.Argument.IsNull(invalidator);
            Guard.ThrowIf.Argument.IsNull(evaluator);
            Guard.ThrowIf.Argument.IsNull(changedInputsProvider);
            // Nothing changed in the repo-events dependency, so there are no events to inspect and
            // nothing is invalidated.
            if (changedInputsProvider.ChangedInputsIsEmpty(_repoDependency))
            {
                return;
            }

            var readOnlyList = evaluator.GetData(_repoDependency, None.Value).ToReadOnly();
            foreach (var repositoryEvent in readOnlyList)
            {
                var eventArgs = repositoryEvent.EventArgs;
                // Only these three event-args types are handled; every other event is skipped.
                switch (eventArgs)
                {
                    case PropertyChangedEventArgs propertyChangedEventArgs:
                        // Only records a newly marked prototype family; no output is invalidated
                        // for this event.
                        TrySaveNewPrototypeFamily(propertyChangedEventArgs);
                        break;
                    case ReferenceCollectionFieldItemChangedEventArgs referenceCollectionFieldItemChangedEventArgs:
                    {
                        // Returns an empty set when the change is not to a product's Families
                        // collection or the referenced family is not a known prototype family, so
                        // InvalidateOutputs then gets an empty set.
                        var ids = GetIdsOfInstancesWithChangedPrototypeFamilyAsync(referenceCollectionFieldItemChangedEventArgs,
                            evaluator);
                        invalidator.InvalidateOutputs(ids);
                        break;
                    }
                    case InstancePropertyChangedEventArgs instancePropertyChangedEventArgs:
                        InvalidateInstancesWithChangedPrototypeFamily(invalidator,
                            instancePropertyChangedEventArgs);
                        break;
                }
            }
        }

        public uint? BuildData(ProductInstanceId input, Optional<uint?> currentResult,
            IDependenciesEvaluator evaluator)
        {
            var tuple = GetPrototypeCount(input);
            // Null when the instance does not exist or has no prototype facade; such an input is
            // not registered in the context tree.
            if (tuple == null) return null;
            // Registers this instance under its family node, so a later Count change on that
            // family, handled in InvalidateInstancesWithChangedPrototypeFamily, invalidates this
            // output.
            _contextTree.UpdateContextDataWithPossibleCreating(tuple.Value.Item2.AsUntyped(),
                (context, _) => context, input);
            return tuple.Value.Item1;
        }
        

        public void AskForPrefetch(ProductInstanceId input, IPrefetcher evaluator)
        {
        }

        /// <summary>
        /// Opens one read connection for the whole scan and disposes it when the method ends.
        /// </summary>
        private void FillState(IConcurrentRepository repository)
        {
            using var readConnection = repository.ReadConnection(true);
            var readOnlyProducts = readConnection.GetProducts();
            foreach (var readOnlyProduct in readOnlyProducts)
            {
                // A product that itself exposes the prototype facade contributes its family's data
                // object id to the set that event filtering checks later.
                if (readOnlyProduct.TryGetPredefinedFacade<IPrototype>(out var prototype))
                {
                    _prototypeFamilies.Add(prototype.FamilyId.DataObjectId);
                }
                var instances = readOnlyProduct.GetInstancesOfFamily<IPrototype>(true);
                foreach (var readOnlyProductInstance in instances)
                {
                    if (readOnlyProductInstance.TryGetPredefinedFacade<IPrototype>(out var prototype1))
                    {
                        _contextTree.UpdateContextDataWithPossibleCreating(
                            prototype1.FamilyId.AsUntyped(),
                            (context, _) => context.Id, readOnlyProductInstance);
                    }
                }
            }
        }

        private void TrySaveNewPrototypeFamily(PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Both conditions must hold: the changed field is the family-id field, and its new
            // value is the prototype facade id.
            if (propertyChangedEventArgs.FieldId ==
                PredefinedFamilyDataFieldIds.FamilyId)
            {
                if (propertyChangedEventArgs.NewValue is FamilyFacadeId newValue &&
                    newValue.Equals(PrototypeFacadeId))
                {
                    _prototypeFamilies.Add(propertyChangedEventArgs.Id.DataObjectId);
                }
            }
        }

        private bool IsEventRelatedToAvailablePrototypeFamily(
            ReferenceCollectionFieldItemChangedEventArgs eventArgs)
        {
            // Matches only changes to a product's Families collection whose referenced object is a
            // family already recorded as a prototype family.
            return eventArgs.ToFieldId ==
                   ProductDataFieldIds.Families &&
                   _prototypeFamilies.Contains(eventArgs.ReferencedObjectId.DataObjectId);
        }

        private HashSet<ProductInstanceId> GetIdsOfInstancesWithChangedPrototypeFamilyAsync(
            ReferenceCollectionFieldItemChangedEventArgs eventArgs, IDependenciesEvaluator evaluator)
        {
            if(!IsEventRelatedToAvailablePrototypeFamily(eventArgs))
            {
                return new HashSet<ProductInstanceId>();
            }
            // The model id of the changed product is the single model passed in; the count lookup
            // is handed over as a delegate, so the provider can read counts of the instances it
            // finds.
            return _instancesAffectedByModelsProvider.GetInstancesOfModels(
                new HashSet<ModelId>
                {
                    eventArgs.ToObjectId.DataObjectId.ModelId
                },
                evaluator,
                _topInstancesOfProductDependency,
                id => GetPrototypeCount(id)?.Item1);
        }

        private void InvalidateInstancesWithChangedPrototypeFamily(
            IOutputInvalidator<ProductInstanceId> invalidator, InstancePropertyChangedEventArgs eventArgs)
        {
            var fieldId = eventArgs.FieldId;
            // Exits unless the changed field is "Count" and its family is a known prototype
            // family.
            if (fieldId.DataFieldId != CountFieldId ||
                !_prototypeFamilies.Contains(fieldId.FamilyId.DataObjectId)) return;
            // Visits the subtree under the family id and invalidates every instance id stored
            // there as data.
            _contextTree.TraverseSubtreeWithData(fieldId.FamilyId.AsUntyped(),
                (ctx, _, data) =>
                {
                    ctx.InvalidateOutput(data);
                }, invalidator);
        }

        private (uint, FamilyId)? GetPrototypeCount(ProductInstanceId productInstanceId)
        {
            // Opens a fresh read connection on each call and disposes it before the result is
            // returned.
            using var connection = _repository.ReadConnection(false);
            if (!connection.TryGetProductInstance(productInstanceId, out var productInstance))
            {
                return null;
            }
            if (!productInstance.TryGetPredefinedFacade<IPrototype>(out var prototype))
            {
                return null;
            }

            return (prototype.InstancesCount, prototype.FamilyId);
        }

        private readonly IDependency<IConcurrentRepoLastEventsProvider> _repoDependency;
        private readonly IDependency<IConcurrentTopInstancesOfProductProvider> _topInstancesOfProductDependency;
        private readonly IInstancesAffectedByModelsProvider _instancesAffectedByModelsProvider;
        private readonly IConcurrentRepository _repository;
        /// <summary>
        /// Data object ids of families marked as prototype families; it is only added to, never
        /// cleared.
        /// </summary>
        private readonly HashSet<RepositoryObjectId> _prototypeFamilies = new();
        /// <summary>
        /// Maps family ids to the product instances registered under them; BuildData and FillState
        /// add to it and Count changes traverse it.
        /// </summary>
        private readonly ConcurrentStructContextTree<ProductInstanceId> _contextTree = new();
        private static readonly FamilyFacadeId PrototypeFacadeId = new(new Guid("{114FADBE-0ECA-4CE3-A3E8-5F4C1D4F4265}"));
        private static readonly DataValueFieldId CountFieldId = new("Count");
    }
}
