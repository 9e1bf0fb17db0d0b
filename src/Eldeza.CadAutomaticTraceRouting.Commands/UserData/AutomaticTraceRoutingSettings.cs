namespace Eldeza.CadAutomaticTraceRouting.Commands.UserData;

/// <summary>
///     Represents settings for automatic trace routing.
/// </summary>
internal sealed class AutomaticTraceRoutingSettings
{
	/// <summary>
	///     Gets value indicating whether to cut start and end of straight elements to nearest boundary.
	/// </summary>
	public bool CutStartAndEndStraightElementsToNearestBoundary { get; init; } = true;

	/// <summary>
	///     Gets preserved distance from start and end straight element connections to boundary value.
	/// </summary>
	public double PreservedDistanceFromStartAndEndStraightElementConnectionsToBoundaryValue { get; init; } = 50 / 1000.0;
}
