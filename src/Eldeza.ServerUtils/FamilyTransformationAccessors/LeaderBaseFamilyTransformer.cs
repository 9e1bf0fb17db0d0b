/*
 * Moves and clones leader families by handing the whole leader to a leader transformer, together
 * with the transformation of the product instance it is bound to. When moving, that owner matrix
 * comes from the move's additional parameters. When cloning, it is read from the source leader's
 * bound instance, or is identity when the leader is unbound. A clone bound to a different instance
 * is first checked against the clone map.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Geometry;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.LeadersTransformation;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ServerUtils.Moving.DependencyProviders;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.FamilyTransformationAccessors;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class LeaderBaseFamilyTransformer : FamilyTransformationSetter<ILeaderBase>
{
    private readonly IConcurrentLeaderTransformer _leaderTransformer;
    private readonly IConcurrentProductInstanceTransformationProvider _instanceTransformationProvider;

    public LeaderBaseFamilyTransformer(
        IConcurrentLeaderTransformer leaderTransformer,
        IConcurrentProductInstanceTransformationProvider instanceTransformationProvider
    )
    {
        Guard
            .ThrowIf
            .Argument
            .IsNull(leaderTransformer, nameof(leaderTransformer));

        Guard
            .ThrowIf
            .Argument
            .IsNull(instanceTransformationProvider, nameof(instanceTransformationProvider));        

        _leaderTransformer = leaderTransformer;
        _instanceTransformationProvider = instanceTransformationProvider;
    }

    /// <summary>
    /// The owner matrix from the move parameters tells the leader transformer where the bound
    /// product stood before the move.
    /// </summary>
    protected override void TransformBy(
        PredefinedFamily<ILeaderBase> family,
        MovedObjectAdditionalParameters additionalParameters,
        IRepositoryReadAccess readAccess,
        TransformationMatrix transformationMatrix
    )
    {
        Guard.ThrowIf.Argument.IsNull(transformationMatrix, nameof(transformationMatrix));
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
        Guard.ThrowIf.Argument.IsNull(additionalParameters, nameof(additionalParameters));   
            
        _leaderTransformer
            .TransformWholeLeader(
                readAccess,
                additionalParameters.InitialOwnerMatrix,
                family,
                transformationMatrix
            );
    }

    protected override void TransformClonedFamily(
        IRepositoryReadAccess readAccess,
        ReadOnlyPredefinedFamily<ILeaderBase> sourceFamily,
        PredefinedFamily<ILeaderBase> clonedFamily,
        TransformationMatrix transformBy,
        ICloneMap cloneMap
    )
    {
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
        Guard.ThrowIf.Argument.IsNull(transformBy, nameof(transformBy));
        Guard.ThrowIf.Argument.IsNull(cloneMap, nameof(cloneMap));
        
        var source = sourceFamily.Facade();
        var clone = clonedFamily.Facade();
        var sourceIdOfBoundProductInstance = source.IdOfBoundProductInstance;
        var cloneIdOfBoundProductInstance = clone.IdOfBoundProductInstance;

        // An empty bound id means the source leader has no owner product, so identity stands in
        // for the owner transformation and no repository lookup is made.
        var initialOwnerMatrix = sourceIdOfBoundProductInstance == ProductInstanceId.Empty ?
            TransformationMatrix.Identity :
            _instanceTransformationProvider.GetProductInstanceTransformation(readAccess, sourceIdOfBoundProductInstance);
        
        // Equal ids mean the clone still points at the source's own product, which covers two
        // unbound leaders too; no clone map lookup is needed then.
        if (sourceIdOfBoundProductInstance.Equals(cloneIdOfBoundProductInstance))
        {
            _leaderTransformer
                .TransformWholeLeader(
                    readAccess,
                    initialOwnerMatrix,
                    clonedFamily,
                    transformBy
                );
            return;
        }

        // Otherwise the clone was rebound, so its owner must be the clone of the source's owner; a
        // missing entry in the clone map is reported as an error.
        if (!cloneMap.TryGetClone(sourceIdOfBoundProductInstance.TopObjectId, out IProductInstance clonedOwnerInstance))
        {
            Guard
                .ThrowHelper
                .ThrowInvalidOperationException(
                    "Unexpectedly the leader was cloned to another product"
                );
        }

        // Compares top object ids only, so both sides must name the same cloned product object.
        Guard.ThrowIf.Invariant.Failed(
            clonedOwnerInstance.Id.TopObjectId.Equals(cloneIdOfBoundProductInstance.TopObjectId),
            "Top object id of cloned leader's bound instance is not equal to top object id of clone of source leader's bound instance"
        );
        
        // Uses the source owner's matrix, since the leader geometry is still laid out relative to
        // the product as it stood before cloning.
        _leaderTransformer
            .TransformWholeLeader(
                readAccess,
                initialOwnerMatrix,
                clonedFamily,
                transformBy
            );
    }
}
