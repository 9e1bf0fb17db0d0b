/*
 * Moves a joint element's connection point on a top-level repeater trace to the nearest boundary
 * of that trace along its axis, keeping the command's preserved distance to that boundary. It then
 * recomputes the connection's distances to the trace ends. The base class supplies the read
 * connection to TryExecute, and TryGetOwningRepeaterInstanceWithEmptyContext decides whether
 * relocation applies. NewConnectionWithRelocatedConnectionPoint rebuilds the result around the
 * relocated point. Every path that does not throw reports success; when relocation does not apply,
 * the original connection is returned unchanged.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Pipe.Events;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.RouteTrace;
using Eldeza.ServerUtils.Trace;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Pipe.Reactors;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class
	ConcurrentGetRelocatedToNearestBoundaryIfStraightElementEndpointCommandHandler : ConcurrentFallibleReadCommandHandler
	<
		ConnectionForJointElement, GetRelocatedToNearestBoundaryIfStraightElementEndpointCommand
	>
{
	private readonly IConcurrentTraceDescriptionProvider _traceDescriptionProvider;
	private readonly IConcurrentRepeaterEndpointRelocator _repeaterEndpointRelocator;

	public ConcurrentGetRelocatedToNearestBoundaryIfStraightElementEndpointCommandHandler(
		IConcurrentRepository concurrentRepository,
		IConcurrentTraceDescriptionProvider traceDescriptionProvider,
		IConcurrentRepeaterEndpointRelocator repeaterEndpointRelocator) : base(concurrentRepository)
	{
		ThrowIf.Argument.IsNull(concurrentRepository, nameof(concurrentRepository));
		ThrowIf.Argument.IsNull(traceDescriptionProvider, nameof(traceDescriptionProvider));
		ThrowIf.Argument.IsNull(repeaterEndpointRelocator, nameof(repeaterEndpointRelocator));
		_traceDescriptionProvider = traceDescriptionProvider;
		_repeaterEndpointRelocator = repeaterEndpointRelocator;
	}

	protected override bool TryExecute(
		GetRelocatedToNearestBoundaryIfStraightElementEndpointCommand command,
		IRepositoryReadAccess readConnection,
		[MaybeNullWhen(returnValue: false)] out ConnectionForJointElement output,
		[MaybeNullWhen(returnValue: true)] out IReadOnlyList<string> errorMessages)
	{
		ThrowIf.Argument.IsNull(command, nameof(command));
		ThrowIf.Argument.IsNull(readConnection, nameof(readConnection));
		// Error messages stay empty because cases that cannot be relocated fall back to the
		// original connection instead of failing.
		errorMessages = Array.Empty<string>();
		var connection = command.Connection;
		// Several cases pass through unchanged: transverse incut points, traces that are not
		// repeaters or whose instance id has a non-empty context, and repeaters with no trace
		// description.
		if(connection.IsTransverseIncutPoint()
			|| !TryGetOwningRepeaterInstanceWithEmptyContext(readConnection, connection, out var repeaterInstance, out var repeaterDescription))
		{
			output = connection;
			return true;
		}

		output = NewConnectionWithRelocatedConnectionPoint(connection,
			_repeaterEndpointRelocator.RelocateAlongAxisToNearestBoundary(connection.ConnectionPoint, repeaterInstance, repeaterDescription.Geometry, (Distance)command.PreservedDistanceToBoundary),
			repeaterDescription);
		return true;
	}

	private bool TryGetOwningRepeaterInstanceWithEmptyContext(
		IRepositoryReadAccess readAccess,
		ConnectionForJointElement connection,
		[NotNullWhen(returnValue: true)] out IReadOnlyProductInstance? repeaterInstance,
		[NotNullWhen(returnValue: true)] out TraceInstanceDescription? repeaterDescription)
	{
		repeaterInstance = null;
		repeaterDescription = null;
		if(!readAccess.TryGetProductInstance(connection.TraceId, out var instance)
			|| !instance.Product.IsRepeater()
			|| !instance.Id.IsContextEmpty)
		{
			return false;
		}

		repeaterInstance = instance;
		if(!_traceDescriptionProvider.TryGetTraceInstanceDescription(repeaterInstance, readAccess, out repeaterDescription))
		{
			return false;

		}
		// A repeater with an empty context must not have a nested description; if it does, the
		// invariant throws instead of returning false.
		ThrowIf.Invariant.Failed(!repeaterDescription.NestedTrace, "Expected to get description for not nested repeater instance");
		return true;
	}

	private static ConnectionForJointElement NewConnectionWithRelocatedConnectionPoint(
		ConnectionForJointElement initialConnection,
		in ConnectionPointParameters relocatedConnectionPoint,
		TraceInstanceDescription traceInstanceDescription)
	{
		// Relocation along the axis must keep the point's direction. The same 1e-05 tolerance is
		// used for the begin-point check below.
		ThrowIf.Invariant.Failed(initialConnection.ConnectionPoint.Direction.IsCodirectional(relocatedConnectionPoint.Direction, 1e-05),
			"Initial and relocated connection points must be codirectional");
		// The way the relocated point faces decides which end distance is kept and which is
		// recomputed.
		var isOutputConnectionPointSameDirectedWithBeginTracePoint =
			traceInstanceDescription.Geometry.BeginConnectionPoint
				.Direction.IsCodirectional(relocatedConnectionPoint.Direction,
					1e-05);
		var distanceBetweenInitialAndRelocated = initialConnection.ConnectionPoint.Position.DistanceTo(relocatedConnectionPoint.Position);
		// Example: with a trace length of 10 and a point moved by 2, the opposite-end distance
		// becomes 8. If the point faces the same way as the begin point, DistanceToBeginTrace is
		// kept and DistanceToEndTrace becomes 8; otherwise the reverse happens.
		var newDistanceToOppositeEnd =
			Distance.CreateOrThrow(traceInstanceDescription.Geometry.GetTraceLength() - distanceBetweenInitialAndRelocated);
		var newDistanceToBeginTrace = isOutputConnectionPointSameDirectedWithBeginTracePoint
			? initialConnection.DistanceToBeginTrace
			: newDistanceToOppositeEnd;
		var newDistanceToEndTrace = isOutputConnectionPointSameDirectedWithBeginTracePoint
			? newDistanceToOppositeEnd
			: initialConnection.DistanceToEndTrace;
		// The relocated parameters fill both point arguments. The trace id, axis position and
		// movable flag carry over from the initial connection.
		return new ConnectionForJointElement(initialConnection.TraceId, 
			in relocatedConnectionPoint, in relocatedConnectionPoint,
			newDistanceToBeginTrace, newDistanceToEndTrace, initialConnection.AxisPosition, initialConnection.MovableConnection
			);
	}
}
