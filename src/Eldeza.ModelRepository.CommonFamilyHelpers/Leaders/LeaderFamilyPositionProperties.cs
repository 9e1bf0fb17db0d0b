/*
 * Holds a leader's 2D leader and extension-line positions and a height in meters, produced by the
 * strategies' conversions.
 */
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.InternationalSystemOfUnits;


namespace Eldeza.ModelRepository.CommonFamilyHelpers.Leaders;

public readonly record struct LeaderFamilyPositionProperties(
	Position2D LeaderPosition,
	Position2D ExtensionLinePosition,
	Meter LeaderPositionHeight )
{
}
