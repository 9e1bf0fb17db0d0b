using System.Collections.Generic;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.MeshDecimation;

/// <summary>
/// Represents a comparison <see cref="IComparer{Meter}"/>.
/// This comparer tries to compare any comparable value with an epsilon error,
/// returning 0 if difference of compared values is less than epsilon.
/// Epsilon is absolutely smallest value of <see cref="Meter"/>.
/// This class cannot be inherited.
/// </summary>
internal sealed class MeterEpsilonComparer
	: IComparer<Meter>
{
	/// <summary>
	/// Private so the shared Instance is the only object.
	/// </summary>
	private MeterEpsilonComparer()
	{
	}

	/// <inheritdoc/>
	public int Compare(Meter x, Meter y) => x.Equals(y, Meter.Epsilon) ? 0 : x < y ? -1 : 1;

	/// <summary>
	/// Gets the single instance of the <see cref="MeterEpsilonComparer"/> class.
	/// </summary>
	public static MeterEpsilonComparer Instance { get; } = new MeterEpsilonComparer();
}
