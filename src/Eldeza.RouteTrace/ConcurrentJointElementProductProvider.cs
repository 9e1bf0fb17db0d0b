/*
 * Builds joint elements (fittings) from repository products, taking each product's connection
 * points from nested instances that expose both a connection point and a graphic model.
 * GetCatalogAxialVariations keeps only whitelisted products. For each one it creates world
 * variations anchored on the given connection's point, keeps those whose angle matches the
 * requested angle, and expands them into axial variations along the trace. The first
 * GetJointElements pairs each product's joint elements with a type derived from its connection
 * count. The second GetJointElements reads the connection points of a placed product instance
 * through the injected provider instead of from the product definition.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Geometry;
using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Extensions;

namespace Eldeza.RouteTrace;

[InstancePerMatchingLifetimeScope( typeof( IProjectLifetimeTag ) )]
internal sealed class ConcurrentJointElementProductProvider : IConcurrentJointElementProductProvider
{
    /// <summary>
    /// Only the instance-based GetJointElements overload uses this provider; the catalog paths read
    /// connection points straight from product definitions through the static GetConnectionPoints.
    /// </summary>
    private readonly IConcurrentConnectionPointInstanceFromRepositoryProvider _connectionPointInstanceProvider;

    public ConcurrentJointElementProductProvider( IConcurrentConnectionPointInstanceFromRepositoryProvider connectionPointInstanceProvider )
    {
        Guard.ThrowIf.Argument.IsNull( connectionPointInstanceProvider );

        _connectionPointInstanceProvider = connectionPointInstanceProvider;
    }

    /// <summary>
    /// Collects the axial variations of every whitelisted product's joint elements whose angle
    /// equals the requested angle; the result is empty when no product or variation qualifies.
    /// </summary>
    public ConstantList<AxialJointElement> GetCatalogAxialVariations( IRepositoryReadAccess readAccess,
                                                                      ConnectionForJointElement connectionForJointElement,
                                                                      TraceGeometry traceGeometry,
                                                                      TraceAxisKind traceAxisKind,
                                                                      Angle angle,
                                                                      JointElementProductsWhitelist jointElementProductsWhitelist )
    {
        Guard.ThrowIf.Argument.IsNull( connectionForJointElement );
        Guard.ThrowIf.Argument.IsNull( traceGeometry );
        Guard.ThrowIf.Argument.IsNull( readAccess );
        Guard.ThrowIf.Argument.IsNull( jointElementProductsWhitelist );

        var constantList = ConstantList.CreateBuilder<AxialJointElement>();

        foreach ( var product in readAccess.GetProducts() )
        {
            // The whitelist is checked against the model part of the product id, so every product
            // sharing a model id is allowed or rejected together.
            if ( !jointElementProductsWhitelist.IsAllowed( product.Id.ModelId ) )
            {
                continue;
            }

            var productId = product.Id;
            var connectionPoints = GetConnectionPoints( product );

            // Each product can contribute zero or more variations, all positioned relative to the
            // connection point this joint element must attach to.
            foreach ( var jointElement in JointElementFactory.CreateWorldVariationsForFromSide( productId, connectionPoints.AsReadOnly(), connectionForJointElement.ConnectionPoint ) )
            {
                // Short-circuit order: relocation into axial variations is attempted only for
                // elements whose angle matches within Angle.Epsilon, and a failed relocation skips
                // that element without stopping the loop.
                if ( !jointElement.Angle.Equals( angle, Angle.Epsilon ) || !AxialJointElementHelper.TryCreateAxialVariationsForRelocatedJointElement( jointElement, traceGeometry, connectionForJointElement, traceAxisKind, out var axialJointElements ) )
                {
                    continue;
                }

                constantList.AddRange( axialJointElements );
            }
        }

        // The builder's contents become the returned constant list.
        return constantList.MoveToConstant();
    }

    /// <summary>
    /// Maps each product to its joint elements. A product is left out when the factory yields none,
    /// when it has fewer than two connection points, or when its two-point joint angle cannot be
    /// computed.
    /// </summary>
    public ConstantDictionary<JointElementProduct, IReadOnlyList<JointElement>> GetJointElements( IRepositoryReadAccess readAccess )
    {
        Guard.ThrowIf.Argument.IsNull( readAccess );

        var productJointElement = ConstantDictionary.CreateBuilder<JointElementProduct, IReadOnlyList<JointElement>>();

        foreach ( var product in readAccess.GetProducts() )
        {
            var connectionPoints = GetConnectionPoints( product );
            var jointElements = new List<JointElement>();
            // Copied into a List so emptiness can be tested and the same list stored as the
            // dictionary value.
            jointElements.AddRange( JointElementFactory.CreateJointElements( product.Id, connectionPoints.AsReadOnly() ) );

            // The emptiness check runs first, so the type lookup is only done for products that
            // actually produce joint elements.
            if ( jointElements.IsEmpty() || !TryFindJointElementType( connectionPoints, out var jointElementType ) )
            {
                continue;
            }

            productJointElement.Add( new JointElementProduct( product.Id, jointElementType ), jointElements );
        }

        return productJointElement.MoveToConstant();
    }

    public IEnumerable<JointElement> GetJointElements( IRepositoryReadAccess readAccess,
                                                       IReadOnlyProductInstance productInstance )
    {
        Guard.ThrowIf.Argument.IsNull( readAccess );
        Guard.ThrowIf.Argument.IsNull( productInstance );

        // The provider's result is materialised into a list before the factory receives it.
        var connectionPoints = _connectionPointInstanceProvider
            .GetConnectionPointsOfProductInstance( readAccess, productInstance ).ToList();

        return JointElementFactory.CreateJointElements( productInstance.Product.Id, connectionPoints );
    }

    /// <summary>
    /// Nested instances missing either facade are skipped. The resulting order follows
    /// NestedInstances, which matters because TryFindJointElementType reads positions 0 and 1.
    /// </summary>
    private static ConstantList<ConnectionPointInstance> GetConnectionPoints( IReadOnlyProduct product )
    {
        var connectionPoints = ConstantList.CreateBuilder<ConnectionPointInstance>();

        foreach ( var childProductInstance in product.NestedInstances )
        {
            if ( !childProductInstance.TryGetPredefinedFacade( out ISpaceConnectionPoint? connectionPoint ) ||
                 !childProductInstance.TryGetPredefinedFacade( out ISpaceGraphicModel? graphicModel ) )
            {
                continue;
            }

            // Pairs the graphic model's transformation, used later as the connection's matrix,
            // with the connection point it belongs to.
            connectionPoints.Add( new ConnectionPointInstance( graphicModel.Transformation, connectionPoint ) );
        }

        return connectionPoints.MoveToConstant();
    }

    /// <summary>
    /// The type follows from the connection count: two points give Reducer when they face each
    /// other at Pi, otherwise Elbow; three give Tee; four or more give Cross. Reducer
    /// is only a placeholder value when false is returned.
    /// </summary>
    private static bool TryFindJointElementType( ConstantList<ConnectionPointInstance> connections, out JointElementType jointElementType )
    {
        // An out parameter must be assigned before the early returns below.
        jointElementType = JointElementType.Reducer;

        // Zero or one connection point cannot form a joint, so such products get no type.
        if ( connections.Count < 2 )
        {
            return false;
        }

        var count = connections.Count;

        // Counts below two were rejected above, so default only ever sees four or more.
        switch ( count )
        {
            case 2:
            {
                var firstConnection = connections[0];
                var secondConnection = connections[1];

                // For example, two points whose joint angle comes out as Pi give a Reducer, and a
                // 90° result gives an Elbow; an uncomputable angle returns false and drops the
                // product.
                if ( !JointElementHelper.TryCalculateJointAngle( firstConnection.Matrix, secondConnection.Matrix, out var angle ) )
                {
                    return false;
                }

                jointElementType = angle.Equals( Angle.Pi, Angle.Epsilon ) ? JointElementType.Reducer : JointElementType.Elbow;
                break;
            }

            case 3:
                jointElementType = JointElementType.Tee;
                break;

            default:
                jointElementType = JointElementType.Cross;
                break;
        }

        return true;
    }
}
