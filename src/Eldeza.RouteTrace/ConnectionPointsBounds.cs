/*
 * Computes, from a list of connection points, the box around their positions in metres, its
 * centre, diagonal and largest half extent, plus the shortest Z axis length, and refuses with
 * false when the list is too small or any point does not qualify. GetCoordinate then measures
 * positions from that centre, and GetIntercept combines this with slopes from LineProjection to
 * place a line parametrized by its major coordinate.
 */
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using System;
using System.Collections.Generic;

namespace Eldeza.RouteTrace;

/// <summary>
/// Coordinate bounds and extents of connection points.
/// </summary>
internal readonly struct ConnectionPointsBounds
{
	/// <summary>
	/// Lists shorter than this never get bounds.
	/// </summary>
	private const int MinConnectionsCountForIndex = 32;
	/// <summary>
	/// The inclusive range check below is negated, so a NaN length fails it too and also rejects
	/// the list.
	/// </summary>
	private const double MinIndexableDirectionLength = 0.5;
	private const double MaxIndexableDirectionLength = 2;

	private readonly double _centerX;
	private readonly double _centerY;
	private readonly double _centerZ;

	private ConnectionPointsBounds(
		double centerX,
		double centerY,
		double centerZ,
		double diagonal,
		double maxHalfExtent,
		double minDirectionLength)
	{
		_centerX = centerX;
		_centerY = centerY;
		_centerZ = centerZ;
		Diagonal = diagonal;
		MaxHalfExtent = maxHalfExtent;
		MinDirectionLength = minDirectionLength;
	}

	public double Diagonal { get; }

	public double MaxHalfExtent { get; }

	public double MinDirectionLength { get; }

	public static bool TryCreateForIndex(
		IReadOnlyList<ConnectionPointInstance> connections,
		out ConnectionPointsBounds bounds)
	{
		ThrowIf.Argument.IsNull(connections);
		// Every false return leaves bounds at its default value.
		bounds = default;
		if (connections.Count < MinConnectionsCountForIndex)
		{
			return false;
		}

		// Extremes start at the opposite limits so the first point replaces them.
		var minX = double.MaxValue;
		var minY = double.MaxValue;
		var minZ = double.MaxValue;
		var maxX = double.MinValue;
		var maxY = double.MinValue;
		var maxZ = double.MinValue;
		var minDirectionLength = double.MaxValue;

		foreach (var connection in connections)
		{
			ThrowIf.Argument.IsNull(connection);
			var parameters = connection.Parameters;
			if (!parameters.IsInitialized)
			{
				return false;
			}

			var matrix = connection.Matrix;
			var directionLength = matrix.ZAxis.Length();
			if (!(directionLength >= MinIndexableDirectionLength && directionLength <= MaxIndexableDirectionLength))
			{
				return false;
			}

			var position = matrix.Translation;
			var x = ValueObjectsAccess.Meter.ValueInMeter(position.X);
			var y = ValueObjectsAccess.Meter.ValueInMeter(position.Y);
			var z = ValueObjectsAccess.Meter.ValueInMeter(position.Z);
			minX = Math.Min(minX, x);
			minY = Math.Min(minY, y);
			minZ = Math.Min(minZ, z);
			maxX = Math.Max(maxX, x);
			maxY = Math.Max(maxY, y);
			maxZ = Math.Max(maxZ, z);
			minDirectionLength = Math.Min(minDirectionLength, directionLength);
		}

		// A NaN coordinate or an overflowing sum of squares makes the diagonal non-finite;
		// identical positions give a diagonal of 0, which still succeeds.
		var width = maxX - minX;
		var height = maxY - minY;
		var depth = maxZ - minZ;
		var diagonal = Math.Sqrt(width * width + height * height + depth * depth);
		if (!double.IsFinite(diagonal))
		{
			return false;
		}

		// Example: x in 0..4, y in 0..2, z in 0..1 gives centre (2, 1, 0.5), diagonal sqrt(21) ≈
		// 4.58 and MaxHalfExtent 2.
		bounds = new(
			(minX + maxX) / 2,
			(minY + maxY) / 2,
			(minZ + maxZ) / 2,
			diagonal,
			Math.Max(Math.Max(width, height), depth) / 2,
			minDirectionLength);
		return true;
	}

	/// <summary>
	/// Index 0 is X, 1 is Y, and any other index is Z.
	/// </summary>
	public double GetCoordinate(in Position3D position, int coordinate)
	{
		return coordinate switch
		{
			0 => ValueObjectsAccess.Meter.ValueInMeter(position.X) - _centerX,
			1 => ValueObjectsAccess.Meter.ValueInMeter(position.Y) - _centerY,
			_ => ValueObjectsAccess.Meter.ValueInMeter(position.Z) - _centerZ
		};
	}

	public (double First, double Second) GetIntercept(
		in Position3D position,
		int coordinate,
		(double First, double Second) slopes)
	{
		// Each other coordinate equals intercept plus slope times the major coordinate, so the
		// intercept is its value where the major coordinate reaches the centre; origin 2, slope
		// 0.5 and other coordinate 3 give 2.
		var (firstCoordinate, secondCoordinate) = LineProjection.GetOtherCoordinates(coordinate);
		var origin = GetCoordinate(position, coordinate);
		return (
			GetCoordinate(position, firstCoordinate) - origin * slopes.First,
			GetCoordinate(position, secondCoordinate) - origin * slopes.Second);
	}
}
