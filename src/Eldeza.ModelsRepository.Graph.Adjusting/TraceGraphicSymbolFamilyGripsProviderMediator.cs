/*
 * Serves grip requests for trace graphic symbols by finding the axis behind each symbol and
 * handing the work to a per-interpolation provider. The symbol's HiddenObjectId names a product
 * instance. When that instance exposes an IAxis facade, the provider registered for the axis's
 * TraceSegmentInterpolation builds or moves the grips. GetGripGroup opens its own read connection;
 * the move methods use the caller's read access. If no axis is found, an empty grip group with no
 * dependencies is returned and moves do nothing.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Eldeza.ModelsRepository.Graph.Adjusting;

[GripPointProvider]
internal sealed class TraceGraphicSymbolFamilyGripsProviderMediator : GripPointProvider<ITraceGraphicSymbol>
{
    private readonly IReadOnlyDictionary<TraceSegmentInterpolation, ITraceGraphicSymbolFamilyGripProvider>
        _traceGraphicSymbolFamilyGripProviders;

    private readonly IConcurrentRepository _repository;

    public TraceGraphicSymbolFamilyGripsProviderMediator(
        IReadOnlyList<ITraceGraphicSymbolFamilyGripProvider> traceGraphicSymbolFamilyGripProviders,
        IConcurrentRepository repository)
    {
        Guard.ThrowIf.Argument.IsNull(traceGraphicSymbolFamilyGripProviders);
        Guard.ThrowIf.Argument.IsNull(repository);

        _repository = repository;
        // ToDictionary throws on a repeated key, so two providers with the same
        // TraceSegmentInterpolation make construction fail.
        _traceGraphicSymbolFamilyGripProviders = traceGraphicSymbolFamilyGripProviders
            .ToDictionary(provider => provider.TraceSegmentInterpolation);
    }

    protected override GripGroup GetGripGroup(ITraceGraphicSymbol traceGraphicSymbol,
        out IReadOnlyList<FamilyId>? dependencies)
    {
        Guard.ThrowIf.Argument.IsNull(traceGraphicSymbol);

        // The connection stays open until the method returns, covering both the axis lookup and
        // the delegated grip computation.
        using var readAccess = _repository.ReadConnection(true);
        if (TryGetAxisFamily(readAccess, traceGraphicSymbol.HiddenObjectId, out var axisFamily))
        {
            // The indexer throws if no provider was registered for this axis's interpolation, so
            // every interpolation in use needs a provider.
            var graphicSymbolFamilyGripProvider = _traceGraphicSymbolFamilyGripProviders[
                axisFamily.TraceSegmentInterpolation
            ];

            // The axis family is reported as the one the grips depend on, because the grips are
            // built from that axis.
            dependencies = new[] { axisFamily.FamilyId };

            return graphicSymbolFamilyGripProvider.GetGripGroup(axisFamily, traceGraphicSymbol);
        }

        // No axis means no grips and nothing to depend on.
        dependencies = null;

        return new GripGroup(Array.Empty<Position3D>());
    }


    protected override void MoveGripAtIndexInFamilyComposition(IRepositoryReadAccess readAccess,
        PredefinedFamily<ITraceGraphicSymbol> traceGraphicSymbolFamily,
        ProductInstancePredefinedFamily<ISpaceGraphicModel> graphicModelFamily, int gripNumber,
        SpaceVector shift)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);

        // The graphic-model family is not used; a composition move behaves exactly like a move in
        // the symbol family alone.
        MoveGripAtIndexInFamily(readAccess, traceGraphicSymbolFamily, gripNumber, shift);
    }


    protected override void MoveGripAtIndexInFamily(IRepositoryReadAccess readAccess,
        PredefinedFamily<ITraceGraphicSymbol> traceGraphicSymbolFamily, int gripNumber, SpaceVector shift)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);

        // A symbol whose hidden object is missing or is not an axis is left unchanged, with no
        // error.
        if (!TryGetAxisFamily(readAccess, traceGraphicSymbolFamily.Facade().HiddenObjectId, out var axisFamily))
        {
            return;
        }

        var traceProvider = _traceGraphicSymbolFamilyGripProviders[axisFamily.TraceSegmentInterpolation];
        traceProvider.MoveGripAtIndexInFamily(axisFamily, traceGraphicSymbolFamily,
            readAccess, gripNumber, shift);
    }

    /// <summary>
    /// Both steps must succeed: the instance must exist and expose an IAxis facade; otherwise axis
    /// is null and the result is false.
    /// </summary>
    private static bool TryGetAxisFamily(IRepositoryReadAccess readAccess, ProductInstanceId hiddenObjectId,
        [MaybeNullWhen(false)] out IAxis axis)
    {
        if (readAccess.TryGetProductInstance(hiddenObjectId, out var traceSegment)
            && traceSegment.TryGetPredefinedFacade(out axis))
        {
            return true;
        }

        axis = null;

        return false;
    }
}
