using System;
using Eldeza.Api.Repository.Components;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ServerUtils.Trace;
using Prisarix.Guard;

namespace Eldeza.Api.Repository;

/// <summary>
/// A higher level methods for creating linear segments of parametric pipes.
/// </summary>
public sealed class ApiParametricLinearSegmentFactory
{
    private readonly IConcurrentLinearVolumeParametersCalculator _volumeParametersCalculator;

    /// <summary>
    /// Ctor.
    /// </summary>
    public ApiParametricLinearSegmentFactory()
        : this(ApplicationScope.ResolverAccess)
    { }

    /// <summary>
    /// Ctor.
    /// </summary>
    internal ApiParametricLinearSegmentFactory(ComponentResolverAccess resolverAccess)
    {
        _volumeParametersCalculator = resolverAccess.Resolve<IConcurrentLinearVolumeParametersCalculator>();
    }

    /// <summary>
    /// Creates a new named product of a segment with a space graphic model and a linear volume,
    /// a nested product instance of the given parametric graphic product
    /// and nested, named product instances of the entry and exit connection points.
    /// The linear volume parameters are calculated from the supplied connection point parameters.
    /// </summary>
    /// <param name="access">A write access to the repository the segment is created in.</param>
    /// <param name="definition">Definition of the segment to create.</param>
    public IProduct CreateLinearSegmentProductWithConnectionPoints(RepositoryWriteAccess access,
                                                                   ApiParametricLinearSegmentDefinition definition)
    {
        Guard.ThrowIf.Argument.IsNull(definition, nameof(definition));

        // The calculator is resolved once in the constructor, so every call uses the same
        // instance.
        var volumeParametersCalculator = _volumeParametersCalculator;
        // Parameters are computed before anything is written, so a too-short segment throws
        // without leaving a half-built product in the repository.
        if (!volumeParametersCalculator.TryCalculateSegmentParameters(definition.BeginConnectionPoint,
                                                                      definition.EndConnectionPoint,
                                                                      out var segmentParameters))
        {
            throw new InvalidOperationException(
                $"Connection points are too close to build a linear volume");
        }

        // The segment carries the space graphic model and linear volume families itself, but its
        // graphics live only in a nested instance; the repeater factory rejects a segment that has
        // its own graphics.
        var segment = access.NewNamedProduct(definition.Name, ProductKind.Designed);
        segment.AddFamilyOrThrow<ISpaceGraphicModel>();
        segment.AddFamilyOrThrow<ILinearVolume>()
               .SetSegmentParameters(segmentParameters);

        // The graphic product is nested before the connection points; the connection points do not
        // depend on it.
        segment.NewProductInstance(definition.ParametricGraphicProduct);        // graphics; nested
        SegmentConnectionPoints.AddEntry(segment,                               // entry; nested and named
                                         definition.ConnectionPointProduct,
                                         definition.BeginConnectionPoint,
                                         definition.BeginConnectionPointName);
        // The exit must be added after the linear volume parameters are set, because its
        // transformation is derived from that volume and not from the exit's own matrix.
        SegmentConnectionPoints.AddExit(segment,                                // exit; nested and named
                                        definition.ConnectionPointProduct,
                                        definition.EndConnectionPoint,
                                        definition.EndConnectionPointName,
                                        segmentParameters.EndSidesExchanged);
        return segment;
    }
}
