/*
 * Creates one linear trace segment instance from a trace product and fits it to a start/end axis
 * and a roll around its center axis. TryInsert runs a fixed chain: the instance creator makes the
 * instance, and the axis is set to the two points with a parametric update. Centering offsets are
 * then applied, the axis is reset and the instance is updated again. Next the roll is applied
 * using the trace's geometry description, and the result must contain at least one connection
 * point. A failing step stops the chain with false, and the out instance may already exist by
 * then.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.RouteTrace;
using Eldeza.ServerUtils.Trace;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Extensions;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Editor.Pipe.Reactors.TraceFittings;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed partial class ConcurrentTraceLinearSegmentInserter : IConcurrentTraceLinearSegmentInserter
{
	private readonly IConcurrentLinearSegmentInstanceCreator _linearSegmentInstanceCreator;
	private readonly IConcurrentTraceAxisResetter _traceAxisResetter;
	private readonly IConcurrentParametricUpdater _parametricUpdater;
	private readonly IConcurrentTraceDescriptionProvider _traceDescriptionProvider;

	public ConcurrentTraceLinearSegmentInserter
	(
		IConcurrentLinearSegmentInstanceCreator linearSegmentInstanceCreator,
		IConcurrentTraceAxisResetter traceAxisResetter,
		IConcurrentParametricUpdater parametricUpdater,
		IConcurrentTraceDescriptionProvider traceDescriptionProvider
	)
	{
		ThrowIf.Argument.IsNull(linearSegmentInstanceCreator);
		ThrowIf.Argument.IsNull(traceAxisResetter);
		ThrowIf.Argument.IsNull(parametricUpdater);
		ThrowIf.Argument.IsNull(traceDescriptionProvider);

		_linearSegmentInstanceCreator = linearSegmentInstanceCreator;
		_traceAxisResetter = traceAxisResetter;
		_parametricUpdater = parametricUpdater;
		_traceDescriptionProvider = traceDescriptionProvider;
	}

	public bool TryInsert(
		TargetProductInfo target,
		RepositoryWriteAccess writeAccess,
		IProduct traceProduct,
		TraceAxisPlacement axis,
		TraceCenterAxisRoll roll,
		[MaybeNullWhen(false)] out IProductInstance insertedTrace)
	{
		// target and axis must be initialized structs and traceProduct must be non-null; each
		// violation throws instead of returning false.
		ThrowIf.Argument.IsStructNotInitialized(target.IsInitialized);
		ThrowIf.Argument.IsNull(traceProduct);
		ThrowIf.Argument.IsStructNotInitialized(axis.IsInitialized);

		if (!TryCreateTraceInstanceWithConfiguredAxis(target, writeAccess, traceProduct, axis, out insertedTrace))
		{
			return false;
		}

		// The roll reads the geometry description of the instance as left by the axis
		// configuration, so it runs only after that step succeeded.
		if (!TryApplyRoll(insertedTrace, writeAccess.ReadAccess, roll))
		{
			return false;
		}

		// A placed instance without connection points still counts as a failure, although
		// insertedTrace is returned set.
		return HasConnectionPoints(insertedTrace.AsReadOnly());
	}

	private bool TryCreateTraceInstanceWithConfiguredAxis(
		TargetProductInfo target,
		RepositoryWriteAccess writeAccess,
		IProduct traceProduct,
		TraceAxisPlacement axis,
		[MaybeNullWhen(false)] out IProductInstance traceInstance)
	{
		if (!_linearSegmentInstanceCreator.TryCreate(target, writeAccess, traceProduct, out traceInstance))
		{
			return false;
		}

		return TryConfigureAxis(traceInstance, writeAccess.ReadAccess, axis);
	}

	private bool TrySetTransformation(
		IProductInstance trace,
		IRepositoryReadAccess readAccess,
		TransformationMatrix beginConnectionTransformation)
	{
		if (!_traceDescriptionProvider.TryGetTraceInstanceDescription(trace.AsReadOnly(), readAccess, out var traceDescription))
		{
			return false;
		}

		var facade = trace.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>();
		var geometry = traceDescription.Geometry;

		// Multiplies the begin connection transformation, the inverse of the geometry's begin
		// connection point matrix and the current transformation, in that order, and stores the
		// product as the new transformation.
		var traceTransformationMatrix =
			beginConnectionTransformation *
			geometry.BeginConnectionPoint.Matrix.Inverse() *
			facade.Facade().Transformation;

		facade
			.EditableFacade()
			.SetProperty(m => m.Transformation, traceTransformationMatrix);

		return true;
	}

	private bool TryApplyRoll(
		IProductInstance trace,
		IRepositoryReadAccess readAccess,
		TraceCenterAxisRoll roll)
	{
		if (!_traceDescriptionProvider.TryGetTraceInstanceDescription(trace.AsReadOnly(), readAccess, out var description))
		{
			return false;
		}

		// The roll edits the instance itself, using the geometry just read from the description
		// provider.
		roll.ApplyTo(trace, description.Geometry);

		return true;
	}

	private bool TryConfigureAxis(
		IProductInstance trace,
		IRepositoryReadAccess readAccess,
		TraceAxisPlacement axis)
	{
		var traceAxis = trace.GetPredefinedFamilyOrThrow<IAxis>();

		// Gives the axis exactly two interpolation points; for example, start (0,0,0) and end
		// (10,0,0) give an axis running from the first point to the second.
		PositionAxis(traceAxis, axis.Start, axis.End);

		// The instance is updated once here, after positioning, and once after the reset, with
		// centering run between the two updates.
		_parametricUpdater.Update(trace);

		if (!TryApplyCenteringOffsets(trace, traceAxis, readAccess, axis.Start, axis.End, axis.Kind, axis.StartTraceCenterPosition))
		{
			return false;
		}

		// The reset runs only after centering succeeded; a centering failure returns false with
		// the axis still at its positioned points.
		_traceAxisResetter.ResetTraceAxisToZero(trace);

		_parametricUpdater.Update(trace);

		return true;
	}

	private static void PositionAxis(
		ProductInstancePredefinedFamily<IAxis> traceAxis,
		Position3D startTraceAxisPosition,
		Position3D endTraceAxisPosition)
	{
		var interpolationPoints = new Position3D[] { startTraceAxisPosition, endTraceAxisPosition };

		traceAxis
			.EditableFacade()
			.SetProperty(s => s.InterpolationPoints, interpolationPoints);
	}

	private static bool HasConnectionPoints(IReadOnlyProductInstanceComposition trace)
	{
		// The connection points are searched through the nested instances too (a repeater holds them in its copies).
		var instances = trace.GetInstancesOfFamily<ISpaceConnectionPoint>(depthSearch: true);

		// Returns false only when the depth search finds no connection point instance at any
		// level.
		return !instances.IsEmpty();
	}
}
