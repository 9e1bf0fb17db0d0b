/*
 * Base for components that turn repository events into output invalidations for product models.
 * InternalInvalidateInput reads the latest repository events only when that dependency has changed
 * inputs. It keeps just item additions and removals on the product-instances reference field and
 * resolves the product of each referenced object. It then hands each event to the subclass to
 * update its own state. Only when the subclass reports a change does it ask which model to
 * invalidate and pass that model to the invalidator.
 */
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Scaffolding;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Pipeline.BimBlocks
{
    public abstract class NestedInstancesInvalidator : Disposable
    {
        private readonly IDependency<IConcurrentRepoLastEventsProvider> _repoDependency;
        private readonly IDependency<IConcurrentProductOfInstanceProvider> _productOfInstanceDependency;

        protected NestedInstancesInvalidator(IDependency<IConcurrentRepoLastEventsProvider> repoDependency, IDependency<IConcurrentProductOfInstanceProvider> productOfInstanceDependency)
        {
            Guard.ThrowIf.Argument.IsNull(repoDependency, nameof(repoDependency));
            Guard.ThrowIf.Argument.IsNull(productOfInstanceDependency, nameof(productOfInstanceDependency));

            _repoDependency = repoDependency;
            _productOfInstanceDependency = productOfInstanceDependency;
        }

        protected abstract ModelId GetChangedModel(ReferenceCollectionFieldItemChangedEventArgs eventArgs, ModelId productOfInstance);

        protected abstract bool TryRemoveProductInstance(ReferenceCollectionFieldItemRemovedEventArgs removedEventArgs, ModelId productOfInstance);

        protected abstract bool TryAddProductInstance(ReferenceCollectionFieldItemAddedEventArgs addedEventArgs, ModelId productOfInstance);

        protected void InternalInvalidateInput(IChangedInputsProvider changedInputsProvider, IDependenciesEvaluator evaluator, IOutputInvalidator<ModelId> invalidator)
        {
            Guard.ThrowIf.Argument.IsNull(invalidator, nameof(invalidator));
            Guard.ThrowIf.Argument.IsNull(evaluator, nameof(evaluator));
            Guard.ThrowIf.Argument.IsNull(changedInputsProvider, nameof(changedInputsProvider));

            // With no changed repository inputs, the events are not read and nothing is
            // invalidated.
            if (changedInputsProvider.ChangedInputsIsEmpty(_repoDependency)) return;

            var events = evaluator.GetData(_repoDependency, None.Value).ToReadOnly();

            foreach (RepositoryEvent repositoryEvent in events)
            {
                if (!CheckEventOnReferenceCollectionFieldChangedCondition(in repositoryEvent, out ReferenceCollectionFieldItemChangedEventArgs changedEvent))
                    continue;

                RepositoryObjectId changedObject = changedEvent.ReferencedObjectId.DataObjectId;

                // Events whose referenced object has no resolved product are skipped.
                if (!evaluator.GetData(_productOfInstanceDependency, changedObject).TryGetValue(out var productInstance))
                    continue;

                // The subclass state is updated before GetChangedModel runs; a false result means
                // the event changed nothing, and no output is invalidated.
                if (!TryUpdateState(changedEvent, productInstance.ModelId))
                    continue;

                ModelId changedModel = GetChangedModel(changedEvent, productInstance.ModelId);

                invalidator.InvalidateOutput(changedModel);
            }
        }

        /// <summary>
        /// Dispatches on the event's runtime type; any other kind of item change returns false and
        /// is ignored.
        /// </summary>
        private bool TryUpdateState(ReferenceCollectionFieldItemChangedEventArgs eventArgs, ModelId productOfInstance)
        {
            return eventArgs switch
            {
                ReferenceCollectionFieldItemAddedEventArgs addedEvent => TryAddProductInstance(addedEvent, productOfInstance),
                ReferenceCollectionFieldItemRemovedEventArgs removedEvent => TryRemoveProductInstance(removedEvent, productOfInstance),

                _ => false,
            };
        }

        /// <summary>
        /// True only for item-changed events targeting ProductDataFieldIds.ProductInstances; result
        /// is null when the event args are of another type.
        /// </summary>
        private static bool CheckEventOnReferenceCollectionFieldChangedCondition(in RepositoryEvent repositoryEvent, [MaybeNullWhen(false)] out ReferenceCollectionFieldItemChangedEventArgs result)
        {
            result = repositoryEvent.EventArgs as ReferenceCollectionFieldItemChangedEventArgs;

            return result != null && result.ToFieldId == ProductDataFieldIds.ProductInstances;
        }
    }
}
