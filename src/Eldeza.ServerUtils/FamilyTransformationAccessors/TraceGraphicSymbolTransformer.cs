/*
 * Moves a trace graphic symbol by recomputing its stored transformation relative to the product
 * instance of its hidden object; cloning leaves the symbol unchanged. The new value combines the
 * owner's initial matrix, the symbol's own transformation and the move. That product is then
 * re-expressed in the frame of the hidden object's current instance transformation, read from the
 * repository.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Geometry;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ServerUtils.Moving.DependencyProviders;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.FamilyTransformationAccessors;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class TraceGraphicSymbolTransformer : FamilyTransformationSetter<ITraceGraphicSymbol>
{
    private readonly IConcurrentProductInstanceTransformationProvider _instanceTransformationProvider;

    public TraceGraphicSymbolTransformer(
        IConcurrentProductInstanceTransformationProvider instanceTransformationProvider
    )
    {
        Guard
            .ThrowIf
            .Argument
            .IsNull(instanceTransformationProvider, nameof(instanceTransformationProvider));           

        _instanceTransformationProvider = instanceTransformationProvider;
    }

    /// <summary>
    /// The clone keeps the transformation copied from its source.
    /// </summary>
    protected override void TransformClonedFamily(IRepositoryReadAccess readAccess, ReadOnlyPredefinedFamily<ITraceGraphicSymbol> sourceFamily, PredefinedFamily<ITraceGraphicSymbol> clonedFamily, TransformationMatrix transformBy, ICloneMap cloneMap)
    {
        //Nothing to do
    }

    protected override void TransformBy(
        PredefinedFamily<ITraceGraphicSymbol> family,
        MovedObjectAdditionalParameters additionalParameters,
        IRepositoryReadAccess readAccess,
        TransformationMatrix transformationMatrix
    )
    {
        Guard.ThrowIf.Argument.IsNull(transformationMatrix, nameof(transformationMatrix));
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
        Guard.ThrowIf.Argument.IsNull(additionalParameters, nameof(additionalParameters));        
        
        var ownerInitialTransform = additionalParameters.InitialOwnerMatrix;
        // The facade is cast to ISpaceDrawable and later to IBlanketObject, so this path expects a
        // facade that implements both. A facade missing either makes the cast throw.
        var transformation = ((ISpaceDrawable) family.Facade()).Transformation;
        // Owner initial matrix W times local transformation S gives where the symbol stood before
        // the move; the move M is then applied in front as M * W * S.
        var initialTransform = ownerInitialTransform * transformation;
        var finalTransform = transformationMatrix * initialTransform;
        
        var objectsInitialTransform = _instanceTransformationProvider
            .GetProductInstanceTransformation(readAccess, ((IBlanketObject) family.Facade()).HiddenObjectId);
        
        // With hidden-object transform O, the stored value is O⁻¹ * M * W * S. Composing it with O
        // afterwards gives back the moved placement.
        var objectTransformation = objectsInitialTransform.Inverse() * finalTransform;

        family
            .EditableFacade()
            .SetProperty(f => f.Transformation, objectTransformation);
    }
}
