using System.Collections.Generic;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelRepository.CommonFamilyHelpers;

/// <summary>
/// The provider's contract: the connection points at an axis' ends, and a pair ordered along its owner's axes.
/// </summary>
internal sealed partial class ConcurrentOrderedConnectionPointsProvider
{
	/// <summary>
	/// The connection point nearest the axis begin and the one nearest the axis end; false for fewer than two points or
	/// when both ends find the same place.
	/// </summary>
	public bool TryGetAxisBeginEndConnectionPoints<TConnectionPoint>( Position3D beginAxisGlobalPosition,
		Position3D endAxisGlobalPosition, IEnumerable<ConnectionPointAdapter<TConnectionPoint>> connectionPoints,
		out ConnectionPointAdapter<TConnectionPoint> beginConnectionPoint,
		out ConnectionPointAdapter<TConnectionPoint> endConnectionPoint )
	{
		Guard.ThrowIf.Argument.IsNull( connectionPoints );
		beginConnectionPoint = default;
		endConnectionPoint = default;
		var count = 0;
		foreach( var connectionPoint in connectionPoints )
		{
			if( count == 0 || IsNearer( connectionPoint, beginConnectionPoint, beginAxisGlobalPosition ) )
			{
				beginConnectionPoint = connectionPoint;
			}

			if( count == 0 || IsNearer( connectionPoint, endConnectionPoint, endAxisGlobalPosition ) )
			{
				endConnectionPoint = connectionPoint;
			}

			count++;
		}

		return count >= 2 && !EqualConnectionPoints( beginConnectionPoint, endConnectionPoint );
	}

	/// <summary>
	/// Puts the pair in order along the owner's X axis, or, where they lie across it, its Y axis, then its Z axis.
	/// </summary>
	public void DetermineConnectionPointsOrder<TConnectionPoint>( TransformationMatrix connectionPointsOwnerTransformationMatrix,
		ref ConnectionPointAdapter<TConnectionPoint> firstConnectionPoint, ref ConnectionPointAdapter<TConnectionPoint> secondConnectionPoint )
	{
		Guard.ThrowIf.Argument.IsNull( connectionPointsOwnerTransformationMatrix );
		var first = firstConnectionPoint.GlobalTransformation.Translation;
		var second = secondConnectionPoint.GlobalTransformation.Translation;
		foreach( var axis in new[] { connectionPointsOwnerTransformationMatrix.XAxis, connectionPointsOwnerTransformationMatrix.YAxis, connectionPointsOwnerTransformationMatrix.ZAxis } )
		{
			var directionAlongAxis = ( second.X - first.X ) * axis.X + ( second.Y - first.Y ) * axis.Y + ( second.Z - first.Z ) * axis.Z;
			if( TryArrangeByAxis( directionAlongAxis, ref firstConnectionPoint, ref secondConnectionPoint ) )
			{
				return;
			}
		}
	}

	private static bool IsNearer<TConnectionPoint>( in ConnectionPointAdapter<TConnectionPoint> candidate,
		in ConnectionPointAdapter<TConnectionPoint> current, in Position3D position ) =>
		candidate.GlobalTransformation.Translation.DistanceTo( position ).Meter < current.GlobalTransformation.Translation.DistanceTo( position ).Meter;
}
