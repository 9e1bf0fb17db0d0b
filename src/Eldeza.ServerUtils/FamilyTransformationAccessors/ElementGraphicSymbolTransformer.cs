/*
 * Recomputes where an element graphic symbol sits relative to its owning product instance when
 * that owner is moved. It rebuilds the symbol's world matrix from the owner's initial matrix and
 * the symbol's current relative matrix, and applies the move to it. It then divides out the
 * owner's placement as read from the repository. Both owner matrices go through the same provider
 * with the isometric projection of the owner's product view, or identity when there is none. For
 * symbols resized to match connection points, the repository-side owner matrix can be replaced by
 * a center transformation of those points.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ServerUtils.Moving.DependencyProviders;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelRepository.CommonFamilyHelpers;
using System.Collections.Generic;
using System.Linq.Expressions;
using Eldeza.ModelRepository.CommonFamilyHelpers.GraphicSymbols;
using GuardIn = Eldeza.Guard;
using GuardOut = Prisarix.Common.Guard;
using ValueObjectsIn = Eldeza.CommonValueObjects;
using CollectionsOut = Prisarix.Collections;
using FunctionalProgrammingIn = Eldeza.Functional;
using FunctionalProgrammingOut = Prisarix.Common;
using CodeConvernsionsOut = Prisarix.Common.CodeConventions;
using ContainerIn = Eldeza.Container;
using ContainerOut = Eldeza.Core.Container;
using EventBrokerIn = Eldeza.EventBroker;

namespace Eldeza.ServerUtils.FamilyTransformationAccessors;

/// <inheritdoc />
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ElementGraphicSymbolTransformer
	: FamilyTransformationSetter<IElementGraphicSymbol>
{
	/// <summary>
	/// Gives the owner's transformation as read through the repository access; it is used only for
	/// the owner's current placement, not its initial one.
	/// </summary>
	private readonly IConcurrentProductInstanceTransformationProvider _instanceTransformationProvider;
	/// <summary>
	/// Combines an owner matrix with the isometric view matrix; it is applied to both the initial
	/// and the current owner matrix, so the two are projected alike.
	/// </summary>
	private readonly IConcurrentProductInstanceWithGraphicSymbolTransformationProvider _productInstanceWithGraphicSymbolTransformationProvider;
    /// <summary>
    /// Used, with the ordered connection points provider below, only for symbols in the
    /// match-connection-points resize mode.
    /// </summary>
    private readonly IConcurrentGraphicSymbolResizeToMatchConnectionPointsTransformationProvider _concurrentGraphicSymbolTransformationProvider;
	private readonly IConcurrentOrderedConnectionPointsProvider _orderedConnectionPointsProvider;
	/// <inheritdoc />
	public ElementGraphicSymbolTransformer(
        IConcurrentProductInstanceTransformationProvider instanceTransformationProvider,
    	IConcurrentGraphicSymbolResizeToMatchConnectionPointsTransformationProvider concurrentGraphicSymbolTransformationProvider,
    	IConcurrentProductInstanceWithGraphicSymbolTransformationProvider productInstanceWithGraphicSymbolTransformationProvider,
    	IConcurrentOrderedConnectionPointsProvider orderedConnectionPointsProvider)
	{
		GuardOut.ThrowIf.Argument.IsNull(orderedConnectionPointsProvider, nameof(orderedConnectionPointsProvider));
		GuardOut.ThrowIf.Argument.IsNull(productInstanceWithGraphicSymbolTransformationProvider, nameof(productInstanceWithGraphicSymbolTransformationProvider));
        GuardOut.ThrowIf.Argument.IsNull(concurrentGraphicSymbolTransformationProvider, nameof(concurrentGraphicSymbolTransformationProvider));
        GuardOut.ThrowIf.Argument.IsNull(instanceTransformationProvider, nameof(instanceTransformationProvider));

        _instanceTransformationProvider = instanceTransformationProvider;
        _concurrentGraphicSymbolTransformationProvider = concurrentGraphicSymbolTransformationProvider;
        _productInstanceWithGraphicSymbolTransformationProvider = productInstanceWithGraphicSymbolTransformationProvider;
		_orderedConnectionPointsProvider = orderedConnectionPointsProvider;
    }

	/// <inheritdoc />
	protected override void TransformClonedFamily(IRepositoryReadAccess readAccess, ReadOnlyPredefinedFamily<IElementGraphicSymbol> sourceFamily,
		PredefinedFamily<IElementGraphicSymbol> clonedFamily, TransformationMatrix transformBy, ICloneMap cloneMap)
	{
	}
	
	/// <inheritdoc />
	protected override void TransformBy(PredefinedFamily<IElementGraphicSymbol> family, MovedObjectAdditionalParameters additionalParameters, IRepositoryReadAccess readAccess, TransformationMatrix transformationMatrix)
	{
		GuardOut.ThrowIf.Argument.IsNull(transformationMatrix, nameof(transformationMatrix));
		GuardOut.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
        GuardOut.ThrowIf.Argument.IsNull(additionalParameters, nameof(additionalParameters));
        
        // Computed once and passed to both provider calls, so the initial and the current owner
        // matrices share the same projection.
        var targetViewIsometricMatrix = GetTargetViewIsometricMatrix(family);

        var productInstance2DTransformationMatrix = _productInstanceWithGraphicSymbolTransformationProvider.GetProductInstanceWithGraphicSymbolTransformation(additionalParameters.InitialOwnerMatrix, targetViewIsometricMatrix);
		
		var facade = family.Facade();
		var transformationCurrent = facade.Transformation;
		
        var currentProductInstanceToWorldMatrix = productInstance2DTransformationMatrix * transformationCurrent;
        
        // The move is put on the left of the world matrix, the same side on which the owner matrix
        // was added in the line above.
        var updatedProductInstanceToWorldMatrix = transformationMatrix * currentProductInstanceToWorldMatrix;
		
        // Let P be the projected initial owner, Q the projected owner from the repository, S the
        // stored relative matrix and M the move; the new stored value is Q⁻¹·M·P·S. When Q equals
        // M·P, this reduces to S and the symbol keeps its offset. When Q still equals P, the
        // result is P⁻¹·M·P·S.
        var symbolToItsOwnerMatrix = GetProductInstanceTransformation(readAccess, facade, targetViewIsometricMatrix)
	        .Inverse() * updatedProductInstanceToWorldMatrix;

        // Only the symbol's relative transformation is written; the owner is not changed here.
        family.EditableFacade().SetProperty(g => g.Transformation, symbolToItsOwnerMatrix);
	}
	
	/// <summary>
	/// Returns the owner matrix that TransformBy inverts. By default this is the projected owner
	/// read from the repository; for match-connection-points symbols it can be a connection-point
	/// center transformation.
	/// </summary>
	private TransformationMatrix GetProductInstanceTransformation(
		IRepositoryReadAccess readAccess, IElementGraphicSymbol facade, TransformationMatrixStruct targetViewIsometricMatrix)
	{
		var productInstance2DTransformationMatrix = _productInstanceWithGraphicSymbolTransformationProvider.GetProductInstanceWithGraphicSymbolTransformation(
			_instanceTransformationProvider.GetProductInstanceTransformation(readAccess, facade.HiddenObjectId), targetViewIsometricMatrix);
		
	    // A symbol that is not marked resize-to-fit, or is resized in another mode, keeps the
	    // plain projected owner matrix.
	    if (facade is not {ResizeToFit: true, ResizeMode: GraphicSymbolResizeMode.MatchConnectionPoints})
        {
            return productInstance2DTransformationMatrix;
        }
	    
        // A hidden object id that resolves to no product instance falls back to the projected
        // matrix instead of failing.
        if (!readAccess.TryGetProductInstance(facade.HiddenObjectId, out IReadOnlyProductInstance? productInstance))
        {
            return productInstance2DTransformationMatrix;
        }
        
        // The connection points are positioned with the projected owner matrix. The method also
        // falls back when the points are not obtained or no center transformation is found, and
        // the second out value of the center lookup is discarded.
        if (_orderedConnectionPointsProvider.TryGetOnlyTwoConnectionPointsOfProductInstance(productInstance, productInstance2DTransformationMatrix, out IReadOnlyList<ConnectionPointWithPosition>? connectionPoints) 
            && _concurrentGraphicSymbolTransformationProvider.TryGetConnectionPointsCenterTransformation(connectionPoints, out _, out TransformationMatrix? result))
        {
            return result;
        }

        return productInstance2DTransformationMatrix;
	}

	/// <summary>
	/// Identity is returned when the family has no owner, or when the owner's product view has no
	/// isometric DWG view parameters; in both cases the providers receive an identity projection.
	/// </summary>
	private TransformationMatrixStruct GetTargetViewIsometricMatrix(PredefinedFamily<IElementGraphicSymbol> family)
    {
        if (!family.TryGetFamilyOwner(out var familyOwners))
        {
            return TransformationMatrixStruct.Identity;
        }
        if (familyOwners.AsProductView().TryGetPredefinedFacade(out IIsometricDwgViewParameters? isometricDwgViewParameters))
        {
            return isometricDwgViewParameters.ProjectionTransformationMatrix.Matrix;
        }
        
        return TransformationMatrixStruct.Identity;
    }
}
