using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;

namespace Eldeza.RouteTrace;

/// <summary>
/// The description builder shared by products and instances (written: the first commit holds the calls only).
/// </summary>
internal sealed partial class ConcurrentTraceDescriptionProvider
{
    /// <summary>
    /// A trace is a composition with exactly two connection points that is a symmetrical linear volume, or
    /// holds one as the surface profile of its repeated prototype; the description runs between the two points.
    /// </summary>
    private bool TryGetTraceDescription<TProductInstanceComposition, TTraceDescription>( TProductInstanceComposition composition,
                                                                                          IRepositoryReadAccess readAccess,
                                                                                          TraceDescriptionFactory<TProductInstanceComposition, TTraceDescription> factory,
                                                                                          [MaybeNullWhen( returnValue: false )]
                                                                                          out TTraceDescription result )
        where TProductInstanceComposition : IReadOnlyProductInstanceComposition
        where TTraceDescription : class
    {
        result = null;

        var (width, height) = GetSurfaceProfile( composition );

        if ( width is null || height is null )
        {
            if ( !composition.TryGetPredefinedFacade<ILinearVolume>( out var linearVolume ) || !linearVolume.IsSymmetrical() )
            {
                return false;
            }

            width  = linearVolume.InWidth;
            height = linearVolume.InHeight;
        }

        var connectionPoints = composition switch
        {
            IReadOnlyProductInstance instance => _connectionPointInstanceProvider.GetConnectionPointsOfProductInstance( readAccess, instance ),
            IReadOnlyProduct product          => _connectionPointInstanceProvider.GetConnectionPointsOfProduct( readAccess, product ),
            _                                 => Enumerable.Empty<ConnectionPointInstance>()
        };

        var points = connectionPoints.Take( 3 ).ToList();

        if ( points.Count != 2 )
        {
            return false;
        }

        var first  = points[0].Parameters;
        var second = points[1].Parameters;

        result = CreateTraceProductDescriptionForLinearVolume( factory, composition, in first, in second, width.Value, height.Value );

        return true;
    }
}
