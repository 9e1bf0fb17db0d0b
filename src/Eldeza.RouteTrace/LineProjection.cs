/*
 * Describes a 3D line by dividing its direction by one chosen component, which gives two slopes,
 * and rounds values to integer cells. Coordinate indices 0, 1 and 2 stand for X, Y and Z, and any
 * other index is treated as Z.
 */
using Prisarix.Common.ValueObjects.Common;
using System;

namespace Eldeza.RouteTrace;

/// <summary>
/// Pure line arithmetic for lines parametrized by their major coordinate.
/// </summary>
internal static class LineProjection
{
	public const int CoordinatesCount = 3;

	public static int GetMajorCoordinate(in Vector3 direction)
	{
		var x = Math.Abs(direction.X);
		var y = Math.Abs(direction.Y);
		var z = Math.Abs(direction.Z);
		// Ties favour X, then Y, so (1, 1, 0) gives 0.
		if (x >= y && x >= z)
		{
			return 0;
		}

		return y >= z ? 1 : 2;
	}

	public static double GetComponent(in Vector3 vector, int coordinate)
	{
		return coordinate switch
		{
			0 => vector.X,
			1 => vector.Y,
			_ => vector.Z
		};
	}

	public static (int First, int Second) GetOtherCoordinates(int coordinate)
	{
		return coordinate switch
		{
			0 => (1, 2),
			1 => (0, 2),
			_ => (0, 1)
		};
	}

	public static (double First, double Second) GetSlopes(in Vector3 direction, int coordinate)
	{
		var (firstCoordinate, secondCoordinate) = GetOtherCoordinates(coordinate);
		var majorComponent = GetComponent(direction, coordinate);
		return (
			GetComponent(direction, firstCoordinate) / majorComponent,
			GetComponent(direction, secondCoordinate) / majorComponent);
	}

	/// <summary>
	/// Rounds to the nearest cell with halves going up: value 1.5 with size 1 gives 2, and -0.5
	/// gives 0.
	/// </summary>
	public static int GetCell(double value, double cellSize)
	{
		return (int)Math.Floor(value / cellSize + 0.5);
	}

	/// <summary>
	/// Both ends are inclusive cell indices.
	/// </summary>
	public static (int First, int Last) GetCellRange(double value, double deviation, double cellSize)
	{
		return (GetCell(value - deviation, cellSize), GetCell(value + deviation, cellSize));
	}
}
