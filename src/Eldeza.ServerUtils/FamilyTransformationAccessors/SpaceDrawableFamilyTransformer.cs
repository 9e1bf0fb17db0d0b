/*
 * Keeps a space-drawable family's Transformation property in step with moves and clones. A move
 * puts the move matrix in front of the stored transformation. A clone asks a provider how the
 * source's transformation property should be carried over: it may be left alone, or set to the
 * moved source matrix. It may also first be cleared and reported with a warning notification, then
 * set. The field id of Transformation is resolved once in the constructor and used to read the
 * source property.
 */
using System.Linq.Expressions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.Geometry;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Services;
using Eldeza.Notification;
using Eldeza.ServerUtils.CloningPostprocessing;
using Eldeza.ServerUtils.Moving.DependencyProviders;
using Eldeza.ServerUtils.Resources;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.FamilyTransformationAccessors;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class SpaceDrawableFamilyTransformer : FamilyTransformer<ISpaceDrawable>
{
    private readonly DataValueFieldId _transformationFieldId;
    private readonly IConcurrentWayToModifyClonedTransformationProvider _wayToModifyClonedTransformationProvider;
    private readonly IConcurrentEventPublisher _eventPublisher;

    public SpaceDrawableFamilyTransformer(
        IConcurrentFamilyFacadeFieldIdProvider familyFacadeFieldIdProvider,
        IConcurrentWayToModifyClonedTransformationProvider wayToModifyClonedTransformationProvider,
        IConcurrentEventPublisher eventPublisher
    )
    {
        Guard
            .ThrowIf
            .Argument
            .IsNull(familyFacadeFieldIdProvider, nameof(familyFacadeFieldIdProvider));
        
        Guard
            .ThrowIf
            .Argument
            .IsNull(wayToModifyClonedTransformationProvider, nameof(wayToModifyClonedTransformationProvider));
        
        Guard
            .ThrowIf
            .Argument
            .IsNull(eventPublisher, nameof(eventPublisher));

        // Resolves the field id once per instance so cloning can fetch the raw repository property
        // of Transformation, not just its matrix value.
        _transformationFieldId = familyFacadeFieldIdProvider.FromPredefinedFacade(
            (ISpaceDrawable f) => f.Transformation);
        _wayToModifyClonedTransformationProvider = wayToModifyClonedTransformationProvider;
        _eventPublisher = eventPublisher;
    }

    protected override void TransformBy(
        PredefinedFamily<ISpaceDrawable> family,
        MovedObjectAdditionalParameters additionalParameters,
        IRepositoryReadAccess readAccess,
        TransformationMatrix transformationMatrix
    )
    {
        Guard.ThrowIf.Argument.IsNull(transformationMatrix, nameof(transformationMatrix));
        
        var oldTransform = GetTransformationMatrix(family);
        // The move matrix goes on the left. With a move M and an old transform T, the family ends
        // up with M * T, so the move is applied after the existing transformation.
        var finalTransformation = transformationMatrix * oldTransform;
        SetTransformation(family, finalTransformation);
    }

    protected override void TransformClonedFamily(
        IRepositoryReadAccess readAccess,
        ReadOnlyPredefinedFamily<ISpaceDrawable> sourceFamily,
        PredefinedFamily<ISpaceDrawable> clonedFamily,
        TransformationMatrix transformBy,
        ICloneMap cloneMap
    )
    {
        Guard.ThrowIf.Argument.IsNull(transformBy, nameof(transformBy));
        Guard.ThrowIf.Argument.IsNull(cloneMap, nameof(cloneMap));
        
        var sourceTransformationProperty = sourceFamily
            .AsRepositoryObject()
            .GetProperty(_transformationFieldId);

        // The provider looks at the source property together with the clone map and returns one of
        // three ways to treat the clone.
        var wayToModifyTransformation = _wayToModifyClonedTransformationProvider.Provide(
            sourceTransformationProperty, cloneMap);

        switch (wayToModifyTransformation)
        {
            // The clone keeps whatever dependent value it inherited, so the move matrix is not
            // applied here.
            case WayToModifyClonedProperty.KeepDependentValue:
                return;

            case WayToModifyClonedProperty.SetConstant:
                SetConstantTransformation(sourceFamily, clonedFamily, transformBy);
                return;

            case WayToModifyClonedProperty.ClearDependentValueAndSetConstant:
                // Clearing comes before setting so the constant replaces the dependent value; the
                // warning is published first and names the family.
                ClearTransformationAndSendWarning(clonedFamily);
                SetConstantTransformation(sourceFamily, clonedFamily, transformBy);
                return;

            default:
                // Any enum value outside the three handled cases ends here instead of being
                // ignored.
                throw new ArgumentOutOfRangeException(nameof(wayToModifyTransformation),
                    "Unexpected way to modify transformation");
        }
    }

    /// <summary>
    /// Also backs the public getter, so callers read exactly the value that moves compose with.
    /// </summary>
    protected override TransformationMatrix GetTransformationMatrix(ReadOnlyPredefinedFamily<ISpaceDrawable> family)
    {
        return family
            .Facade()
            .Transformation;
    }

    private void ClearTransformationAndSendWarning(PredefinedFamily<ISpaceDrawable> clonedFamily)
    {
        var familyName = clonedFamily.AsRepositoryObject().FamilyDescription.Name;
        var notification = Strings.FamilyDependentTransformationWasResetAndSetToConstantValue(familyName);

        _eventPublisher.PublishNotification(notification, NotificationLevel.Warning);

        clonedFamily
            .EditableFacade()
            .ClearValue((ISpaceDrawable f) => f.Transformation);
    }

    private void SetConstantTransformation(
        ReadOnlyPredefinedFamily<ISpaceDrawable> sourceFamily,
        PredefinedFamily<ISpaceDrawable> clonedFamily,
        TransformationMatrix transformBy)
    {
        // Built from the source, not from the clone's current value, which may still be a
        // dependent one.
        var sourceTransform = GetTransformationMatrix(sourceFamily);
        var finalMatrix = transformBy * sourceTransform;
        SetTransformation(clonedFamily, finalMatrix);
    }

    private static void SetTransformation(
        PredefinedFamily<ISpaceDrawable> family,
        TransformationMatrix transformation)
    {
        family
            .EditableFacade()
            .SetProperty(g => g.Transformation, transformation);
    }
}
