/*
 * Private helpers for ordering connection points: one puts a pair in axis order, the other tests
 * whether two points coincide. The class is created once per matching project lifetime scope.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

using System;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ModelRepository.CommonFamilyHelpers;

[InstancePerMatchingLifetimeScope( typeof( IProjectLifetimeTag ) )]
internal sealed partial class ConcurrentOrderedConnectionPointsProvider : IConcurrentOrderedConnectionPointsProvider
{
	/// <summary>
	/// Returns false, leaving the pair as given, when the axis component is within Meter.Epsilon of
	/// zero, because the points cannot be ordered along it. A negative component swaps the pair;
	/// for example, -0.5 m swaps and 0.5 m keeps the order.
	/// </summary>
	private static bool TryArrangeByAxis<TConnectionPoint>(
		Meter  directionAlongAxis,
		ref ConnectionPointAdapter<TConnectionPoint> firstConnectionPoint,
		ref ConnectionPointAdapter<TConnectionPoint> secondConnectionPoint )
	{
		if( directionAlongAxis.Equals( Meter.Zero, Meter.Epsilon ) )
		{
			return false;
		}

		if( directionAlongAxis.LessThanZero() )
		{
			( firstConnectionPoint, secondConnectionPoint ) = ( secondConnectionPoint, firstConnectionPoint );
		}

		return true;
	}

	/// <summary>
	/// Two points are equal when their global translations agree within Meter.Epsilon. Rotation is
	/// not compared.
	/// </summary>
	private static bool EqualConnectionPoints<TConnectionPoint>(
		in ConnectionPointAdapter<TConnectionPoint> beginConnectionPoint,
		in ConnectionPointAdapter<TConnectionPoint> endConnectionPoint )
	{
		var transformation = beginConnectionPoint.GlobalTransformation.Translation;
		var endTranslation = endConnectionPoint.GlobalTransformation.Translation;
		return transformation.Equals( ref endTranslation, Meter.Epsilon );
	}
}
