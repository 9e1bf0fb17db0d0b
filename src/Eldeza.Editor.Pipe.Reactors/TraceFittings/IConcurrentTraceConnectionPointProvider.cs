using System.Diagnostics.CodeAnalysis;
using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Pipe.Reactors.TraceFittings;

/// <summary>
/// The connection a routed trace continues from: an inserted straight segment's end, or a fitting's outlet. Written
/// from its committed call logger and callers; no file of the first commit holds it.
/// </summary>
public interface IConcurrentTraceConnectionPointProvider
{
    /// <summary>
    /// The segment's connection point nearest <paramref name="expectedTraceAxisPosition"/>, as a connection a joint
    /// element or the next segment can take; false when the trace has no description.
    /// </summary>
    bool TryGetFromLinearSegment(IProductInstance trace, TraceAxisKind traceAxisKind, Position3D expectedTraceAxisPosition,
        IRepositoryReadAccess readAccess, [MaybeNullWhen(false)] out TraceConnectionPointParameters result);

    /// <summary>
    /// The fitting's outlet (its To side) as the connection the next segment starts from.
    /// </summary>
    TraceConnectionPointParameters GetFromJointElement(JointElement jointElement, ProductInstanceId jointElementInstanceId,
        Position3D outletTraceAxisPosition, TraceAxisKind traceAxisKind);
}
