using System;
using System.Collections.Immutable;
using Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.MeshDecimation;

/// <summary>
/// Represents a provider of precision of graphic elements.
/// This class cannot be instantiated.
/// </summary>
public static class PrecisionRangesHolder
{
	/// <summary>
	/// A pixel precision is scaled by 25 pixels before lookup, e.g. 0.001 m per pixel looks up
	/// 0.025 m.
	/// </summary>
	private const int PixelNumberToMeasurePrecision = 25;
	private static readonly Meter LowerBound = Meter.Epsilon;
	private static readonly Meter UpperBound = ValueObjectsAccess.Meter.FromMillimeter(200000);

	private static readonly ImmutableArray<Meter> RangeThresholds = ConstructThresholds();

	private static ImmutableArray<Meter> ConstructThresholds()
	{
		// 24 steps give 24 thresholds, one per boundary between the 25 ranges.
		int steps = PrecisionRange.MaxRange.DiffTo(PrecisionRange.MinRange);
		// Geometric ratio, so each threshold is the previous one times this factor and the last
		// equals UpperBound, i.e. 200 m.
		double factor = Math.Pow(UpperBound / LowerBound, 1.0 / steps);
		ImmutableArray<Meter>.Builder resultBuilder = ImmutableArray.CreateBuilder<Meter>(steps);

		Meter current = LowerBound;

		for (int i = 0; i < steps; i++)
		{
			current *= factor;

			resultBuilder.Add(current);
		}

		// The builder's capacity equals steps, so the array is moved without a copy; the counts
		// must stay equal.
		return resultBuilder.MoveToImmutable();
	}

	/// <summary>
	/// Calculates appropriate precision range that corresponds a given precision in meters.
	/// </summary>
	/// <param name="metersPerPixel">A value that represents number of meters in one pixel.
	/// It is absolutely minimal difference of two points that are screen-related close to each other.
	/// It is a measure of system resolution.</param>
	/// <returns>An appropriate precision range that corresponds a given precision in meters.</returns>
	public static PrecisionRange GetRange(Meter metersPerPixel)
	{
		// Zero is allowed and maps to MinRange.
		ThrowIf.Precondition.Failed(metersPerPixel.GreaterThanOrEqual(Meter.Zero, Meter.Zero), "metersPerPixel is negative");

		Meter precisionToMeasure = metersPerPixel * PixelNumberToMeasurePrecision;
		// A miss returns the complement of the first larger threshold, so values between
		// thresholds round up to the coarser range. Values above the last threshold give index 24,
		// MaxRange.
		int index = RangeThresholds.BinarySearch(precisionToMeasure, MeterEpsilonComparer.Instance);

		if (index < 0)
			index = ~index;

		return PrecisionRange.MinRange.Add(index);
	}
}
