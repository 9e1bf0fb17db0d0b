/*
 * Builds trace descriptions, each an id plus a TraceGeometry spanning two connection points with a
 * surface width and height, for catalog products and for placed instances. The product and
 * instance paths share TryGetTraceDescription, which receives a factory delegate that turns the
 * finished geometry into either a TraceProductDescription or a TraceInstanceDescription.
 * GetTraceInstanceDescriptions walks an instance tree in preorder and collects the trace nodes it
 * meets. GetTraceProductDescriptions scans every repository product and skips those carrying
 * repeat-along-axis parameters. The static helpers read a surface profile from a symmetrical
 * linear volume and test whether two points lie on two connection planes.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Geometry;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.SpaceModel;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.RouteTrace;

[InstancePerMatchingLifetimeScope( typeof( IProjectLifetimeTag ) )]
internal sealed partial class ConcurrentTraceDescriptionProvider : IConcurrentTraceDescriptionProvider
{
    private readonly IConcurrentConnectionPointInstanceFromRepositoryProvider _connectionPointInstanceProvider;
    private readonly IProductTraverser _productTraverser;

    public ConcurrentTraceDescriptionProvider( IConcurrentConnectionPointInstanceFromRepositoryProvider connectionPointInstanceProvider,
                                               IProductTraverser productTraverser )
    {
        Guard.ThrowIf.Argument.IsNull( connectionPointInstanceProvider );
        Guard.ThrowIf.Argument.IsNull( productTraverser );

        _connectionPointInstanceProvider = connectionPointInstanceProvider;
        _productTraverser                = productTraverser;
    }

    /// <summary>
    /// Same routine as the instance path, but the factory turns the geometry into a description
    /// keyed by the product id.
    /// </summary>
    public bool TryGetTraceProductDescription( IReadOnlyProduct product,
                                               IRepositoryReadAccess readAccess,
                                               [MaybeNullWhen( returnValue: false )]
                                               out TraceProductDescription result )
    {
        Guard.ThrowIf.Argument.IsNull( product );
        Guard.ThrowIf.Argument.IsNull( readAccess );

        return TryGetTraceDescription( product, readAccess, CreateTraceProductDescription, out result );
    }

    public bool TryGetTraceInstanceDescription( IReadOnlyProductInstance productInstance,
                                                IRepositoryReadAccess readAccess,
                                                [MaybeNullWhen( returnValue: false )]
                                                out TraceInstanceDescription result )
    {
        Guard.ThrowIf.Argument.IsNull( productInstance );
        Guard.ThrowIf.Argument.IsNull( readAccess );

        return TryGetTraceDescription( productInstance, readAccess, CreateTraceInstanceDescription, out result );
    }

    public ConstantList<TraceInstanceDescription> GetTraceInstanceDescriptions( IReadOnlyProductInstance productInstance,
                                                                                IRepositoryReadAccess readAccess )
    {
        Guard.ThrowIf.Argument.IsNull( productInstance );
        Guard.ThrowIf.Argument.IsNull( readAccess );

        // With cancellation support off, the walk never calls ThrowIfCancellationRequested.
        return TraceProductDescriptionsInternal( productInstance, readAccess, supportCancellation: false );
    }

    public ConstantList<TraceProductDescription> GetTraceProductDescriptions( IRepositoryReadAccess readAccess )
    {
        Guard.ThrowIf.Argument.IsNull( readAccess );

        var traceDescriptions = ConstantList.CreateBuilder<TraceProductDescription>();

        foreach ( var product in readAccess.GetProducts() )
        {
            // The cast exposes the composition facade lookup. Products with repeat-along-axis
            // parameters are rejected before a description is attempted, so no description is
            // built for them.
            if ( ((IReadOnlyProductInstanceComposition)product).TryGetPredefinedFacade<IRepeatAlongAxisParameters>( out _ ) ||
                 !TryGetTraceProductDescription( product, readAccess, out var traceDescription ) )
            {
                continue;
            }

            traceDescriptions.Add( traceDescription );
        }

        return traceDescriptions.MoveToConstant();
    }

    private ConstantList<TraceInstanceDescription> TraceProductDescriptionsInternal( IReadOnlyProductInstance productInstance,
                                                                                     IRepositoryReadAccess readAccess,
                                                                                     bool supportCancellation )
    {
        var traceInstances = ConstantList.CreateBuilder<TraceInstanceDescription>();

        // The callback runs once per node in preorder and casts every node it is given to a
        // product instance.
        _productTraverser.PreorderTraversal( productInstance, node =>
        {
            if ( supportCancellation )
            {
                readAccess.ThrowIfCancellationRequested();
            }

            // Nodes that are not traces let the walk descend into their children. A trace node is
            // recorded and answers BreakTraverse instead of VisitNestedNodes, so the walk does not
            // descend into its nested nodes.
            if ( !TryGetTraceInstanceDescription( (IReadOnlyProductInstance)node, readAccess, out var traceInstance ) )
            {
                return PreOrderTraverseControlFlowStatement.VisitNestedNodes;
            }

            traceInstances.Add( traceInstance );

            return PreOrderTraverseControlFlowStatement.BreakTraverse;
        } );

        return traceInstances.MoveToConstant();
    }

    /// <summary>
    /// Returns a width and height only when the composition holds axis, prototype and
    /// repeat-along-axis families and its first nested instance is a symmetrical linear volume. In
    /// every other case both values are null, for example when the axis family is missing.
    /// </summary>
    private static (Length? firstWidth, Length? firstHeight) GetSurfaceProfile( IReadOnlyProductInstanceComposition product )
    {
        Length? firstWidth  = null;
        Length? firstHeight = null;

        var containsAxis = product.ContainsPredefinedFamilies<IAxis>();

        var containsMetallicSurface = product.ContainsPredefinedFamilies<IPrototype>();

        var containsRepeatParameters = product.ContainsPredefinedFamilies<IRepeatAlongAxisParameters>();

        if ( containsAxis is false || containsMetallicSurface is false || containsRepeatParameters is false )
        {
            return (firstWidth, firstHeight);
        }

        // Only the first nested instance is examined, so the order of NestedInstances decides
        // which volume supplies the profile.
        var nested = product.NestedInstances.FirstOrDefault();

        if ( nested is null || !nested.TryGetPredefinedFacade<ILinearVolume>( out var linearVolume ) || !linearVolume.IsSymmetrical() )
        {
            return (firstWidth, firstHeight);
        }

        firstWidth  ??= linearVolume.InWidth;
        firstHeight ??= linearVolume.InHeight;

        return (firstWidth, firstHeight);
    }

    /// <summary>
    /// Each point is tested against its own plane: the first against the first matrix, the second
    /// against the second.
    /// </summary>
    private static bool AreLinearVolumePointsOnConnectionPointPlanes( Position3D firstPoint, Position3D secondPoint, TransformationMatrix firstConnectionMatrix, TransformationMatrix secondConnectionMatrix )
    {
        return firstPoint.IsOnPlane( firstConnectionMatrix ) && secondPoint.IsOnPlane( secondConnectionMatrix );
    }

    /// <summary>
    /// The two connection positions become the geometry's end points, and the connection parameters
    /// are passed by readonly reference.
    /// </summary>
    private static TTraceDescription CreateTraceProductDescriptionForLinearVolume<TProductInstanceComposition, TTraceDescription>( TraceDescriptionFactory<TProductInstanceComposition, TTraceDescription> factory,
                                                                                                                                   TProductInstanceComposition productInstanceComposition,
                                                                                                                                   in ConnectionPointParameters firstConnection,
                                                                                                                                   in ConnectionPointParameters secondConnection,
                                                                                                                                   Length surfaceWidth,
                                                                                                                                   Length surfaceHeight )
        where TProductInstanceComposition : IReadOnlyProductInstanceComposition
        where TTraceDescription : class
    {
        var geometry = new TraceGeometry( firstConnection.Position,
                                          secondConnection.Position,
                                          in firstConnection,
                                          in secondConnection,
                                          surfaceWidth,
                                          surfaceHeight );

        return factory( productInstanceComposition, geometry );
    }

    private static TraceInstanceDescription CreateTraceInstanceDescription( IReadOnlyProductInstance productInstance, TraceGeometry geometry )
    {
        return new TraceInstanceDescription( productInstance.Id, geometry );
    }

    private static TraceProductDescription CreateTraceProductDescription( IReadOnlyProduct product, TraceGeometry geometry )
    {
        return new TraceProductDescription( product.Id, geometry );
    }

    /// <summary>
    /// The input is contravariant and the output covariant, which lets one generic builder serve
    /// both the product and instance description kinds.
    /// </summary>
    private delegate TTraceDescription TraceDescriptionFactory<in TProductInstanceComposition, out TTraceDescription>( TProductInstanceComposition productInstanceComposition, TraceGeometry geometry )
        where TProductInstanceComposition : IReadOnlyProductInstanceComposition
        where TTraceDescription : class;
}
