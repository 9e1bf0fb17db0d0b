using System;
using System.Collections.Generic;

namespace Eldeza.MeshDecimation;

/// <summary>
/// Represents a comparison <see cref="IComparer{PrecisionRange}"/>.
/// This comparer compares <see cref="PrecisionRange"/> values,
/// exactly as <see cref="PrecisionRange.CompareTo"/> does.
/// This class cannot be inherited.
/// </summary>
public sealed class PrecisionRangeComparer
	: IComparer<PrecisionRange>
{
	/// <summary>
	/// Private so Instance is the only object; the comparer holds no state.
	/// </summary>
	private PrecisionRangeComparer()
	{
	}

	/// <inheritdoc/>
	public int Compare(PrecisionRange x, PrecisionRange y) => x.CompareTo(y);

	/// <summary>
	/// Gets the single instance of the <see cref="PrecisionRangeComparer"/> class.
	/// </summary>
	public static PrecisionRangeComparer Instance { get; } = new PrecisionRangeComparer();
}
