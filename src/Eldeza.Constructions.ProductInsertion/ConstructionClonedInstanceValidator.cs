/*
 * Decides whether a product instance may be cloned under construction rules, passes the decision
 * to ConstructionInsertionRules.CanClone and returns its error description unchanged. Only when
 * that check passes does it ask the rules for a binding-lost description, which it publishes
 * through the injected event publisher as a warning notification. The publisher is the class's
 * single field, set once in the constructor after a null check.
 */
using Prisarix.Common.Guard;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.Attributes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.Notification;
using Eldeza.ServerUtils.CloningAdapters;
using Eldeza.ServerUtils.CloningPreprocessing;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Constructions.ProductInsertion.Resources;

namespace Eldeza.Constructions.ProductInsertion;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ConstructionClonedInstanceValidator :
    IClonedProductInstanceValidator
{
    /// <summary>
    /// Used only to publish the binding-lost warning from CanClone.
    /// </summary>
    private readonly IConcurrentEventPublisher _eventPublisher;

    public ConstructionClonedInstanceValidator(
        IConcurrentEventPublisher eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        _eventPublisher = eventPublisher;
    }

    /// <summary>
    /// Rejects the clone when construction rules fail; otherwise allows it and may publish a
    /// warning that the copy loses its binding.
    /// </summary>
    public bool CanClone(
        IReadOnlyProductInstance cloneSource,
        InsertionDetails details,
        IRepositoryReadAccess readAccess,
        ICloneCandidates cloneCandidates,
        [NotNullWhen(false)] out string? errorDescription)
    {
        Guard.ThrowIf.Argument.IsNull(cloneSource);
        Guard.ThrowIf.Argument.IsNull(details);
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsNull(cloneCandidates);

        // The warning check runs only after the rules pass, so a rejected clone publishes nothing.
        if (!ConstructionInsertionRules.CanClone(
                cloneSource,
                details,
                readAccess,
                cloneCandidates,
                out errorDescription))
        {
            return false;
        }

        // The warning does not block cloning; the method still returns true.
        if (ConstructionInsertionRules.TryDescribeBindingLostInCopy(
                cloneSource,
                details,
                readAccess,
                cloneCandidates,
                out var warning))
        {
            _eventPublisher.PublishNotification(warning, NotificationLevel.Warning);
        }

        return true;
    }
}
