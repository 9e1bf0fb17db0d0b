/*
 * Places a joint element instance into the target product and makes the connected traces fit it.
 * TryInsert first checks that the victim connection can host the element's trunk length at its
 * offset. It then creates the instance through the instance creator and, when there is a victim,
 * fits the victim to it. TryInsertBetween runs TryInsert and then also fits the inserted trace.
 * TryFitTrace handles one trace connection. A plain end is moved or removed, while a transverse
 * incut point is handled by the trace adjuster, which splits the trace. Every failure path returns
 * false with a null instance.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Geometry;
using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.Trace;

/// <inheritdoc/>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed partial class ConcurrentJointElementInserter : IConcurrentJointElementInserter
{
	/// <summary>
	/// Moves trace ends and splits traces for transverse incuts.
	/// </summary>
	private readonly IConcurrentTraceAdjuster _traceAdjuster;
	private readonly IConcurrentJointElementInstanceCreator _jointElementInstanceCreator;

	public ConcurrentJointElementInserter(
		IConcurrentTraceAdjuster traceAdjuster,
		IConcurrentJointElementInstanceCreator jointElementInstanceCreator)
	{
		Guard.ThrowIf.Argument.IsNull(traceAdjuster, nameof(traceAdjuster));
		Guard.ThrowIf.Argument.IsNull(jointElementInstanceCreator, nameof(jointElementInstanceCreator));

		_traceAdjuster = traceAdjuster;
		_jointElementInstanceCreator = jointElementInstanceCreator;
	}

	/// <inheritdoc/>
	public bool TryInsert(
		TargetProductInfo target,
		RepositoryWriteAccess writeAccess,
		JointElement jointElement,
		ConnectionForJointElement? victimConnection,
		[MaybeNullWhen(false)] out IProductInstance jointElementInstance)
	{
		// The target struct must be initialized; that is checked before any repository work
		// starts.
		Guard.ThrowIf.Argument.IsStructNotInitialized(target.IsInitialized, nameof(target));

		jointElementInstance = null;

		// The hosting check runs before anything is created, so a victim that is too short or
		// placed badly leaves the repository as it was.
		if (victimConnection != null &&
			!victimConnection.CanHostJointElement(jointElement.TrunkLength, GetOffsetAlongVictim(victimConnection, jointElement.From)))
		{
			return false;
		}

		if (!_jointElementInstanceCreator.TryCreate(target, writeAccess, jointElement.ProductId.ModelId, jointElement.Transformation, victimConnection, out jointElementInstance))
		{
			return false;
		}

		// Without a victim there is nothing to fit, so creating the instance is enough to succeed.
		if (victimConnection == null)
		{
			return true;
		}

		if (TryFitVictim(target, writeAccess, victimConnection, jointElement))
		{
			return true;
		}

		// Fitting the victim failed, so the method reports failure and clears the out value.
		jointElementInstance = null;
		return false;
	}

	/// <inheritdoc/>
	public bool TryInsertBetween(
		TargetProductInfo target,
		RepositoryWriteAccess writeAccess,
		JointElement jointElement,
		ConnectionForJointElement victimConnection,
		ConnectionForJointElement insertedTraceConnection,
		[MaybeNullWhen(false)] out IProductInstance jointElementInstance)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(target.IsInitialized, nameof(target));
		Guard.ThrowIf.Argument.IsNull(victimConnection, nameof(victimConnection));
		Guard.ThrowIf.Argument.IsNull(insertedTraceConnection, nameof(insertedTraceConnection));

		// The victim is handled first by TryInsert; the inserted trace is fitted only after that
		// succeeds.
		if (!TryInsert(target, writeAccess, jointElement, victimConnection, out jointElementInstance))
		{
			return false;
		}

		if (TryFitInsertedTrace(target, writeAccess, insertedTraceConnection, jointElement))
		{
			return true;
		}

		jointElementInstance = null;
		return false;
	}

	private bool TryFitTrace(
		TargetProductInfo target,
		RepositoryWriteAccess writeAccess,
		ConnectionForJointElement traceConnection,
		SpaceVector offsetAlongTrace,
		Distance jointElementTrunkLength)
	{
		// Ordinary end points have their end moved or removed, while transverse incut points need
		// the trace split around the element's trunk length.
		if (!traceConnection.IsTransverseIncutPoint())
		{
			return TryFitTraceEndToJointElement(target.Product, writeAccess, traceConnection, offsetAlongTrace);
		}

		return _traceAdjuster.TrySplitTraceForIncut(target, traceConnection, offsetAlongTrace, jointElementTrunkLength, writeAccess);
	}

	private bool TryFitTraceEndToJointElement(
		IProduct workProduct,
		RepositoryWriteAccess writeAccess,
		ConnectionForJointElement traceConnection,
		SpaceVector offsetAlongTrace)
	{
		// A connection that cannot move, or a zero offset, needs no change, so this counts as
		// success; this also keeps zero offsets out of IsTraceAbsorbedByJointElement, which
		// normalizes them.
		if (!traceConnection.MovableConnection || offsetAlongTrace.IsZero())
		{
			return true;
		}

		if (!writeAccess.TryGetProductInstance(traceConnection.TraceId, out var traceInstance))
		{
			return false;
		}

		// When the element covers the whole movable trace, the trace instance is removed instead
		// of shortened, and the result of the removal becomes the result of this method.
		if (IsTraceAbsorbedByJointElement(traceConnection, offsetAlongTrace))
		{
			return workProduct.RemoveProductInstance(traceInstance);
		}

		// Otherwise the trace end is shifted by the offset along the connection direction, and
		// this path always reports success.
		_traceAdjuster.MoveTraceEnd(traceInstance, traceConnection.ConnectionPoint.Direction, offsetAlongTrace);
		return true;
	}

	private static bool IsTraceAbsorbedByJointElement(ConnectionForJointElement traceConnection, SpaceVector offsetAlongTrace)
	{
		var offsetDirection = offsetAlongTrace.Normalize();
		// Only an offset that points back into the trace, against the connection direction, can
		// absorb it. For example, with a movable length of 0.5 and an offset of 0.5 or 0.6
		// pointing back, the trace is absorbed, while an offset of 0.4 only shortens it.
		if (offsetDirection.IsCodirectional(-traceConnection.ConnectionPoint.Direction))
		{
			var traceLength = traceConnection.MovableTraceLength;
			return traceLength.LessThanOrEqual(offsetAlongTrace.Length(), Distance.Epsilon);
		}

		return false;
	}

	private static Vector3 GetVictimDirection(ConnectionForJointElement victimConnection)
	{
		// Gives the victim connection direction as a unit vector.
		return victimConnection.ConnectionPoint.Direction.Normalize();
	}
}
