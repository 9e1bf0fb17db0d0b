/*
 * Carries out one step of a TraceSegmentInsertionPlan: an optional joint element at the connection
 * to the previous trace, then an optional linear trace segment. The segment is created through the
 * linear segment inserter. When the plan has a movable direct connection, the segment is then
 * merged with the previous trace through the trace merger. The joint step always runs before the
 * segment step, and a failure in either returns false at once.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.ServerUtils.Trace;
using Eldeza.ServerUtils.Trace.Merge;
using Prisarix.Common.Guard;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Editor.Pipe.Reactors.TraceFittings;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentTraceSegmentInserter : IConcurrentTraceSegmentInserter
{
	private readonly IConcurrentJointElementInserter _jointElementInserter;
	private readonly IConcurrentTraceLinearSegmentInserter _traceLinearSegmentInserter;
	private readonly IConcurrentTraceMerger _traceMerger;

	public ConcurrentTraceSegmentInserter
	(
		IConcurrentJointElementInserter jointElementInserter,
		IConcurrentTraceLinearSegmentInserter traceLinearSegmentInserter,
		IConcurrentTraceMerger traceMerger
	)
	{
		ThrowIf.Argument.IsNull(jointElementInserter);
		ThrowIf.Argument.IsNull(traceLinearSegmentInserter);
		ThrowIf.Argument.IsNull(traceMerger);

		_jointElementInserter = jointElementInserter;
		_traceLinearSegmentInserter = traceLinearSegmentInserter;
		_traceMerger = traceMerger;
	}

	/// <summary>
	/// Succeeds only when at least one part was produced, so a plan asking for neither returns
	/// false with both outs null. If the joint is inserted and the segment step then fails, false
	/// is returned while insertedJointElement still holds the joint.
	/// </summary>
	public bool TryInsertSegment(
		TargetProductInfo target,
		RepositoryWriteAccess writeAccess,
		ModelId traceToInsertId,
		TraceSegmentInsertionPlan plan,
		out IProductInstance insertedJointElement,
		out IProductInstance resultingTrace)
	{
		ThrowIf.Argument.IsStructNotInitialized(target.IsInitialized);

		insertedJointElement = null;
		resultingTrace = null;

		if (ShouldInsertJointElement(plan) && !TryInsertJointElement(target, writeAccess, plan, out insertedJointElement))
		{
			return false;
		}

		if (ShouldInsertLinearTraceSegment(plan) &&
			!TryInsertLinearTraceSegment(target, writeAccess, traceToInsertId, plan, out resultingTrace))
		{
			return false;
		}

		return insertedJointElement != null || resultingTrace != null;
	}

	private static bool ShouldInsertJointElement(TraceSegmentInsertionPlan plan)
	{
		// A null ConnectionToPreviousTrace and a null JointElementPlacement both mean that no
		// joint is inserted.
		return plan.ConnectionToPreviousTrace?.JointElementPlacement != null;
	}

	private static bool ShouldInsertLinearTraceSegment(TraceSegmentInsertionPlan plan)
	{
		return plan.Placement != null;
	}

	private bool TryInsertJointElement(
		TargetProductInfo target,
		RepositoryWriteAccess writeAccess,
		TraceSegmentInsertionPlan plan,
		[MaybeNullWhen(false)] out IProductInstance insertedJointElement)
	{
		var connectionToPreviousTrace = plan.ConnectionToPreviousTrace;

		insertedJointElement = null;

		// A placement without a joint element, or a connection without a victim connection, throws
		// rather than returning false.
		var jointElementToInsert = connectionToPreviousTrace?.JointElementPlacement?.JointElement;
		ThrowIf.Variable.IsNull(jointElementToInsert);

		var victimConnection = connectionToPreviousTrace?.VictimConnection;
		ThrowIf.Variable.IsNull(victimConnection);

		return _jointElementInserter.TryInsert(
			target,
			writeAccess,
			jointElementToInsert.Value,
			victimConnection,
			out insertedJointElement);
	}

	private bool TryInsertLinearTraceSegment(
		TargetProductInfo target,
		RepositoryWriteAccess writeAccess,
		ModelId traceToInsertId,
		TraceSegmentInsertionPlan plan,
		[MaybeNullWhen(false)] out IProductInstance resultingTrace)
	{
		resultingTrace = null;

		// The caller has already checked Placement; the pattern here also unwraps it into
		// placement.
		if (plan.Placement is not { } placement)
		{
			return false;
		}

		// The trace product is read from the write access by id, and an unknown id returns false.
		if (!writeAccess.TryGetProduct(traceToInsertId, out var traceToInsert))
		{
			return false;
		}

		if (!_traceLinearSegmentInserter.TryInsert(
			target,
			writeAccess,
			traceToInsert,
			placement.AxisPlacement,
			placement.Roll,
			out var insertedTrace))
		{
			return false;
		}

		// From here on the segment step reports success even if the merge is skipped or fails;
		// resultingTrace is either the merged trace or the newly inserted one.
		resultingTrace = MergeIfPossibleAndGetResultingTrace(plan, insertedTrace, writeAccess);

		return true;
	}

	private IProductInstance MergeIfPossibleAndGetResultingTrace(
		TraceSegmentInsertionPlan plan,
		IProductInstance insertedTrace,
		RepositoryWriteAccess writeAccess)
	{
		var connectionToPreviousTrace = plan.ConnectionToPreviousTrace;

		var directConnection = connectionToPreviousTrace?.DirectConnection;
		// Merging happens only for a direct connection whose MovableConnection is true; a null
		// connection or false keeps the inserted trace.
		if (directConnection is null or { MovableConnection: false })
		{
			return insertedTrace;
		}

		// A failed merge is not an error: the unmerged inserted trace is returned.
		if (!_traceMerger.TryMerge(directConnection.TraceId, insertedTrace.Id, writeAccess, out var mergedTrace))
		{
			return insertedTrace;
		}

		return mergedTrace;
	}
}
