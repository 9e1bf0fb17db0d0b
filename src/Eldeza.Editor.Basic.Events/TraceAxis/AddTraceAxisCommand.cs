/*
 * Carries the data for inserting a trace axis into a product. The product id and placement
 * transformation go to the InsertionToProductCommand base, and this class adds the segment
 * interpolation and the point list.
 */
using System.Collections.Generic;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Basic.Events.TraceAxis;

public sealed class AddTraceAxisCommand : InsertionToProductCommand, IRepositoryCommand<IFallibleCommandOutput<EmptyOutput>>
{
    public AddTraceAxisCommand(ModelId productId, TransformationMatrix transformation, TraceSegmentInterpolation traceSegmentInterpolation, IReadOnlyList<Position3D> points) : base(productId, transformation)
    {
        Guard.ThrowIf.Argument.IsNull(transformation, nameof(transformation));
        // A null transformation or a null point list throws. The number of points is not checked,
        // so an empty list passes.
        Guard.ThrowIf.Argument.IsNull(points, nameof(points));
        TraceSegmentInterpolation = traceSegmentInterpolation;
        Points = points;
    }

    public TraceSegmentInterpolation TraceSegmentInterpolation
    {
        get;
    }

    public IReadOnlyList<Position3D> Points
    {
        get;
    }

    public string Name => Strings.AddTraceAxis;
}
