/*
 * Applies construction follow-up to a product instance that was just inserted into a destination
 * product, driven by the marker entries the insertion details carry. Each marker type triggers one
 * step: binding or mapping the instance to a target, binding copied nested objects, or clearing
 * bindings on the instance or its nested objects. Nested objects that cannot be found or bound
 * produce warning notifications and are skipped. The direct target goes through
 * ConstructionInsertionRules, which throws InvalidOperationException when binding or mapping
 * fails.
 */
using Prisarix.Common.Guard;
using Prisarix.Common.StringFormatUtils;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.Attributes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.Notification;
using Eldeza.Constructions.ProductInsertion.Resources;

namespace Eldeza.Constructions.ProductInsertion;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ConstructionInsertedInstanceModifier :
    IInsertedProductInstanceModifier
{
    /// <summary>
    /// Publishes the warning notifications for nested objects that are skipped or copied without a
    /// binding.
    /// </summary>
    private readonly IConcurrentEventPublisher _eventPublisher;

    public ConstructionInsertedInstanceModifier(IConcurrentEventPublisher eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);

        _eventPublisher = eventPublisher;
    }

    public void Modify(
        IProduct destinationProduct,
        IProductInstance insertedInstance,
        InsertionDetails details)
    {
        Guard.ThrowIf.Argument.IsNull(destinationProduct);
        Guard.ThrowIf.Argument.IsNull(insertedInstance);
        Guard.ThrowIf.Argument.IsNull(details);

        // The destination is added to the construction views only when the inserted id has an
        // empty context and its product is not bindable.
        if (insertedInstance.Id.IsContextEmpty &&
            !ConstructionNavigation.IsBindableProduct(insertedInstance.Product.AsReadOnly()))
        {
            ConstructionViewFamilies.EnsureAddedToViews(destinationProduct);
        }

        // The four detail checks are independent and run in this order. Details that carry both a
        // target and a removal marker therefore bind first and then clear the binding written in
        // the current context.
        if (details.TryGet<ConstructionInsertionTarget>(out var constructionInsertionTarget))
        {
            ConstructionInsertionRules.BindOrMapToConstruction(
                destinationProduct,
                insertedInstance,
                constructionInsertionTarget.ConstructionId);
        }

        if (details.TryGet<NestedConstructionBindingTargets>(out var nestedBindingTargets))
        {
            BindNestedObjects(destinationProduct, insertedInstance, nestedBindingTargets);
        }

        if (details.TryGet<ConstructionBindingRemoval>(out _))
        {
            ConstructionBindings.ClearBindingWrittenInCurrentContext(insertedInstance);
        }

        if (details.TryGet<NestedConstructionBindingRemovals>(out var nestedBindingRemovals))
        {
            UnbindNestedObjects(insertedInstance, nestedBindingRemovals);
        }
    }

    private void UnbindNestedObjects(
        IProductInstance insertedInstance,
        NestedConstructionBindingRemovals nestedRemovals)
    {
        // Each source id is first translated into the copy. An id missing from the copy produces
        // one warning and is skipped, so the remaining ids are still processed.
        foreach (var sourceNestedInstanceId in nestedRemovals.SourceNestedInstanceIds)
        {
            var nestedInstanceIdInCopy = GetIdInCopy(insertedInstance, sourceNestedInstanceId);

            if (!insertedInstance.TryGetNestedInstance(
                    nestedInstanceIdInCopy,
                    out var nestedInstance))
            {
                PublishWarning(Strings.NestedObjectBindingSkipped(
                    sourceNestedInstanceId,
                    Strings.NestedObjectNotFoundInCopy));
                continue;
            }

            ConstructionBindings.ClearBindingWrittenInCurrentContext(nestedInstance);
        }
    }

    private void BindNestedObjects(
        IProduct destinationProduct,
        IProductInstance insertedInstance,
        NestedConstructionBindingTargets nestedTargets)
    {
        // For each target, a missing nested instance and a failed bind each publish one warning,
        // and the loop continues. The error text is read only after TryBindToConstruction has
        // failed.
        foreach (var target in nestedTargets.Targets)
        {
            var nestedInstanceIdInCopy =
                GetIdInCopy(insertedInstance, target.SourceNestedInstanceId);

            if (!insertedInstance.TryGetNestedInstance(
                    nestedInstanceIdInCopy,
                    out var nestedInstance))
            {
                PublishWarning(Strings.NestedObjectBindingSkipped(
                    target.SourceNestedInstanceId,
                    Strings.NestedObjectNotFoundInCopy));
                continue;
            }

            if (!ConstructionBindings.TryBindToConstruction(
                    destinationProduct,
                    nestedInstance,
                    target.ConstructionId,
                    out var error))
            {
                PublishWarning(Strings.NestedObjectCopiedWithoutBinding(
                    nestedInstance.GetProductInstanceName(),
                    error!));
            }
        }
    }

    private void PublishWarning(string message)
    {
        _eventPublisher.PublishNotification(message, NotificationLevel.Warning);
    }

    /// <summary>
    /// Rebuilds the source nested id with its top id replaced by the inserted instance's data
    /// object id. The result addresses the corresponding nested object under the copy rather than
    /// under the source.
    /// </summary>
    private static ProductInstanceId GetIdInCopy(
        IProductInstance insertedInstance,
        ProductInstanceId sourceNestedInstanceId)
    {
        var nestedIdInCopy = sourceNestedInstanceId.AsUntyped();
        nestedIdInCopy = nestedIdInCopy.ChangeTopId(insertedInstance.Id.DataObjectId);
        return new ProductInstanceId(nestedIdInCopy);
    }
}
