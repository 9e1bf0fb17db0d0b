/*
 * Turns the joint element components offered by the product provider into axial joint element
 * candidates for joining a trace to a victim connection point. GetAxialJointElementCandidates
 * yields results lazily and runs each component through ordered checks. First the "to" direction
 * must point the expected way, then its geometry must align with the trace connection point. After
 * that the component is either accepted at once for transverse insertion or checked for
 * translation and, if needed, rotated about the victim direction. Any component that fails a check
 * is skipped, so the sequence can be empty.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Geometry;
using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.RouteTrace;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.Trace;

/// <inheritdoc/>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed partial class ConcurrentAxialJointElementCandidateProvider : IConcurrentAxialJointElementCandidateProvider
{
	/// <summary>
	/// Source of the components that are filtered; it is set once in the constructor and not
	/// replaced.
	/// </summary>
	private readonly IConcurrentJointElementProductProvider _jointElementProductProvider;

	/// <summary>
	/// Initializes a new instance of the <see cref="ConcurrentAxialJointElementCandidateProvider"/> class.
	/// </summary>
	/// <param name="jointElementProductProvider">  The joint element product provider used to enumerate joint element component candidates. </param>
	public ConcurrentAxialJointElementCandidateProvider(IConcurrentJointElementProductProvider jointElementProductProvider)
	{
		Guard.ThrowIf.Argument.IsNull(jointElementProductProvider, nameof(jointElementProductProvider));

		_jointElementProductProvider = jointElementProductProvider;
	}

	/// <inheritdoc/>
	public IEnumerable<AxialJointElement> GetAxialJointElementCandidates(
		IRepositoryReadAccess readAccess,
		ConnectionForJointElement victimConnectionPoint,
		TraceGeometry traceGeometry,
		ConnectionPointParameters traceConnectionPoint,
		Position3D traceAxisPosition,
		TraceAxisKind traceAxisKind,
		bool canRotateTrace,
		JointElementProductsWhitelist jointElementProductsWhitelist)
	{
		// Because the method uses yield, the provider is queried only when enumeration starts, and
		// again on each new enumeration of the result.
		foreach (var jointElementComponent in _jointElementProductProvider.GetJointElementComponents(readAccess, in victimConnectionPoint, traceGeometry, traceConnectionPoint, jointElementProductsWhitelist))
		{
			var jointElement = jointElementComponent.JointElement;
			var jointElementTo = jointElementComponent.JointElement.JointElement.To;
			var victimDirection = victimConnectionPoint.ConnectionPoint.Direction;

			// The expected direction is worked out once per component and used both by the
			// direction filter and by the rotation angle further down.
			var expectedToDirection = GetExpectedToDirection(in jointElementComponent);

			/* Досрочно отсеиваем варианты, для которых "to" смотрит в противоположную сторону, чтобы при
			   вращении не получить грани несовпадения (см. ConnectionPointExtensions.GeometryFormsIncutWithOppositeDirection) */
			if (!IsToDirectionExpected(in jointElementTo, expectedToDirection))
			{
				continue;
			}

			// The geometry check runs before any translation or rotation, so elements whose "to"
			// geometry does not align with the trace connection point are never rotated.
			if (!HasAlignedToGeometry(in jointElementTo, in traceConnectionPoint))
			{
				continue;
			}

			// Components meant for transverse insertion from the connection point are yielded as
			// they are, skipping the translation and rotation checks below.
			if (jointElementComponent.AllowedLengthRange == ProductAllowedLengthRange.FromConnectionPointForTransverseInsertion)
			{
				yield return jointElement;
				continue;
			}

			// The translation check applies only when the victim is not a transverse incut point;
			// incut victims go straight to the rotation step.
			if (!victimConnectionPoint.IsTransverseIncutPoint() &&
				!CanTranslateJointElement(jointElement.JointElement.From, traceConnectionPoint, victimDirection, traceAxisPosition, traceAxisKind))
			{
				continue;
			}

			if (IsToRotationNeeded(in jointElementTo, victimConnectionPoint.ConnectionPoint))
			{
				// Rotation is needed here, so the candidate is dropped when the trace may not
				// rotate or when the helper cannot produce a rotated element.
				if (!canRotateTrace || !TryRotateAxialJointElement(jointElementComponent.JointElement, victimConnectionPoint, expectedToDirection, out var rotatedJointElement))
				{
					continue;
				}

				// The rotated element takes the place of the original; the unrotated one is not
				// yielded.
				yield return rotatedJointElement;
				continue;
			}

			yield return jointElement;
		}
	}

	private static bool IsToDirectionExpected(in ConnectionPointParameters candidateToConnection, Vector3 expectedDirectionForTo)
	{
		// Codirectional means the same direction, so a "to" that points exactly opposite to the
		// expected direction fails.
		return candidateToConnection.Direction.IsCodirectional(in expectedDirectionForTo);
	}

	private static bool HasAlignedToGeometry(in ConnectionPointParameters candidateToConnection, in ConnectionPointParameters traceConnectionPoint)
	{
		return candidateToConnection.HaveAlignedGeometry(traceConnectionPoint);
	}

	private static bool IsOffsetParallelToToDirection(in SpaceVector toConnectionOffset, in ConnectionPointParameters candidateToConnection)
	{
		// The zero check comes first, so a zero offset counts as parallel and is never normalized;
		// IsParallel accepts either sense of the direction.
		return toConnectionOffset.IsZero() || toConnectionOffset.Normalize().IsParallel(candidateToConnection.Direction);
	}

	private static bool TryRotateAxialJointElement(
		AxialJointElement axialJointElement,
		ConnectionForJointElement victimConnectionPoint,
		Vector3 expectedDirectionForTo,
		[MaybeNullWhen(false)] out AxialJointElement result)
	{
		var jointElementTo = axialJointElement.JointElement.To;
		var victimDirection = victimConnectionPoint.ConnectionPoint.Direction;

		// The angle is measured from the expected direction to the current "to" direction about
		// the victim direction, so that axis is the rotation axis; the helper decides success, and
		// on false the result is unset.
		var rotationAngle = expectedDirectionForTo.AngleTo(jointElementTo.Direction, in victimDirection);
		return AxialJointElementHelper.TryRotateAxialJointElementWithFixedFromAxisPosition(axialJointElement, rotationAngle, out result);
	}
}
