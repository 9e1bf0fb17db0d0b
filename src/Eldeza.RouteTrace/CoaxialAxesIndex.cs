using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using System;
using System.Buffers;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.RouteTrace;

/// <summary>
/// Finds axes whose directions may be coaxial to the connection Z axis.
/// The index is built only from active instances before route calculation starts. It does not mirror Eldeza SpaceModel
/// history, so it is not valid when a calculation drops snapshots or resumes from an existing model.
/// Bounds are projected to metres. The relation is symmetric, while the query is asymmetric:
/// candidate coordinates are computed only for the connection direction. Axis coordinates are rounded with strict
/// tolerances. Queried values are projected to int cells. No internal
/// synchronization is provided.
/// </summary>
internal sealed class CoaxialAxesIndex : IDisposable
{
	private static readonly double PositionEpsilon = ValueObjectsAccess.Meter.ValueInMeter(Meter.Epsilon);
	// For directions, Meter.Epsilon is a unitless length margin which does not depend on a spatial scale.

	private static readonly double ParallelEpsilon = ValueObjectsAccess.Meter.ValueInMeter(Meter.Epsilon);

	private const double AngleMargin = 1.0001;
	private const double CoordinateToleranceFactor = 2.5;
	private const double SlopeDeviationFactor = 7;
	private const double SlopeCellFactor = 4;
	private const double InterceptSafetyFactor = 1.5;
	private const double LateralFactor = 2.1;
	private const double InterceptCellFactor = 2;
	// Conservative amount of decimal round-to-integer errors in deviations and cell indices.
	private const double RoundingMargin = 1e-9;

	private readonly ConnectionPointsBounds _bounds;
	private readonly double _coordinateTolerance;
	private readonly double _slopeDeviation;
	private readonly double _slopeCellSize;
	private readonly double _interceptDeviation;
	private readonly double _interceptCellSize;
	private readonly CellChains<Cell> _axesByCell;
	private readonly int[ ] _candidates;

	private bool _disposed;

	public CoaxialAxesIndex(in ConnectionPointsBounds bounds, int connectionsCount)
	{
		_bounds = bounds;

		// Narrowest direction lengths give the largest slope error, so the tolerance scales by the
		// inverse square of the shortest one.
		var angleEpsilon = AngleMargin * ParallelEpsilon / (bounds.MinDirectionLength * bounds.MinDirectionLength);
		_coordinateTolerance = CoordinateToleranceFactor * angleEpsilon;
		_slopeDeviation = SlopeDeviationFactor * angleEpsilon;
		_slopeCellSize = SlopeCellFactor * _slopeDeviation;

		// The lateral margin is at least the position epsilon and grows with scene size relative
		// to the shortest direction.
		var lateralFreedom = Math.Max(PositionEpsilon, ParallelEpsilon * bounds.Diagonal / bounds.MinDirectionLength) * 1.000000001;
		// If the slopes differ, the intercept divergence is amplified by the cell radius from the scene center.
		_interceptDeviation = InterceptSafetyFactor
			* (bounds.MaxHalfExtent * _slopeDeviation + LateralFactor * lateralFreedom)
			+ RoundingMargin * (1 + bounds.MaxHalfExtent);
		// A pair yields four range components; two cells cover a boundary sample and its rounding position.
		_interceptCellSize = InterceptCellFactor * _interceptDeviation;

		// An axis may be indexed under each of the three coordinates, so three entries per
		// connection bound the total adds.
		var capacity = 3 * connectionsCount;
		// Capacity is the count of potentially major coordinates, not a guessed collection size.
		_axesByCell = new(capacity);
		// This buffer also bounds a query, which sums the values of all visited cells.
		_candidates = ArrayPool<int>.Shared.Rent(Math.Max(capacity, 1));
	}

	public void AddAxis(int axisIndex, TransformationMatrix begin)
	{
		ThrowIf.Argument.IsNull(begin);
		var direction = begin.ZAxis;
		for (var coordinate = 0; coordinate < LineProjection.CoordinatesCount; coordinate++)
		{
			// Axes close to diagonal are indexed under every coordinate whose component is near
			// the largest, so a query on the single major coordinate still finds them.
			if (!IsNearMajorCoordinate(direction, coordinate))
			{
				continue;
			}

			_axesByCell.Add(GetCell(begin, coordinate), axisIndex);
		}
	}

	public void MoveAxisBegin(int axisIndex, TransformationMatrix previousBegin, TransformationMatrix begin)
	{
		ThrowIf.Argument.IsNull(previousBegin);
		ThrowIf.Argument.IsNull(begin);

		var previousDirection = previousBegin.ZAxis;
		var direction = begin.ZAxis;
		for (var coordinate = 0; coordinate < LineProjection.CoordinatesCount; coordinate++)
		{
			if (!IsNearMajorCoordinate(direction, coordinate))
			{
				continue;
			}

			var cell = GetCell(begin, coordinate);
			// Cells indexed for the previous begin are never removed, so only a cell that was not
			// already added is added; stale cells stay and may yield extra candidates.
			if (IsNearMajorCoordinate(previousDirection, coordinate) && GetCell(previousBegin, coordinate) == cell)
			{
				continue;
			}

			_axesByCell.Add(cell, axisIndex);
		}
	}

	public ReadOnlySpan<int> GetCandidateAxes(TransformationMatrix connection)
	{
		ThrowIf.Argument.IsNull(connection);
		var direction = connection.ZAxis;
		// A query uses only the connection's major coordinate, relying on AddAxis having indexed
		// each near-major coordinate.
		var majorCoordinate = LineProjection.GetMajorCoordinate(direction);
		var line = GetLine(connection, majorCoordinate);
		// Each range spans the cells within the deviation around the value, so neighbours across a
		// cell border are visited.
		var slopeFirstCells = LineProjection.GetCellRange(line.SlopeFirst, _slopeDeviation, _slopeCellSize);
		var slopeSecondCells = LineProjection.GetCellRange(line.SlopeSecond, _slopeDeviation, _slopeCellSize);
		var interceptFirstCells = LineProjection.GetCellRange(line.InterceptFirst, _interceptDeviation, _interceptCellSize);
		var interceptSecondCells = LineProjection.GetCellRange(line.InterceptSecond, _interceptDeviation, _interceptCellSize);
		var count = 0;

		// The cells visited are the product of four ranges; with two cells in each, 16 cells are
		// visited.
		for (var slopeFirstCell = slopeFirstCells.First; slopeFirstCell <= slopeFirstCells.Last; slopeFirstCell++)
		for (var slopeSecondCell = slopeSecondCells.First; slopeSecondCell <= slopeSecondCells.Last; slopeSecondCell++)
		for (var interceptFirstCell = interceptFirstCells.First; interceptFirstCell <= interceptFirstCells.Last; interceptFirstCell++)
		for (var interceptSecondCell = interceptSecondCells.First; interceptSecondCell <= interceptSecondCells.Last; interceptSecondCell++)
		{
			var cell = new Cell(majorCoordinate, slopeFirstCell, slopeSecondCell, interceptFirstCell, interceptSecondCell);
			count += _axesByCell.CopyValuesTo(cell, _candidates.AsSpan(count));
		}

		// Results share one buffer, so the returned span is valid only until the next query.
		var candidates = _candidates.AsSpan(0, count);
		candidates.Sort();
		return RemoveDuplicates(candidates);
	}

	public void Dispose()
	{
		if (_disposed)
		{
			return;
		}

		_disposed = true;
		_axesByCell.Dispose();
		ArrayPool<int>.Shared.Return(_candidates);
	}

	/// <summary>
	/// Expects sorted input; duplicates from several cells or moves are removed in place.
	/// </summary>
	private static ReadOnlySpan<int> RemoveDuplicates(Span<int> sorted)
	{
		if (sorted.IsEmpty)
		{
			return sorted;
		}

		var unique = 1;
		for (var i = 1; i < sorted.Length; i++)
		{
			if (sorted[i] == sorted[unique - 1])
			{
				continue;
			}

			sorted[unique] = sorted[i];
			unique++;
		}

		return sorted.Slice(0, unique);
	}

	private bool IsNearMajorCoordinate(in Vector3 direction, int coordinate)
	{
		var length = direction.Length();
		var majorAbsoluteComponent = Math.Max(Math.Max(Math.Abs(direction.X), Math.Abs(direction.Y)), Math.Abs(direction.Z));
		var majorCosine = majorAbsoluteComponent / length;
		var cosine = Math.Abs(LineProjection.GetComponent(direction, coordinate)) / length;
		// The tolerance allows near ties; for a direction with equal X and Y both coordinates
		// pass.
		return cosine >= majorCosine - _coordinateTolerance;
	}

	private Cell GetCell(TransformationMatrix begin, int coordinate)
	{
		var line = GetLine(begin, coordinate);
		return new(coordinate,
			LineProjection.GetCell(line.SlopeFirst, _slopeCellSize),
			LineProjection.GetCell(line.SlopeSecond, _slopeCellSize),
			LineProjection.GetCell(line.InterceptFirst, _interceptCellSize),
			LineProjection.GetCell(line.InterceptSecond, _interceptCellSize));
	}

	/// <summary>
	/// A major component near zero makes the slopes large or infinite; callers choose a coordinate
	/// near the major one to avoid that.
	/// </summary>
	private Line GetLine(TransformationMatrix matrix, int coordinate)
	{
		var direction = matrix.ZAxis;
		var slopes = LineProjection.GetSlopes(direction, coordinate);
		var intercepts = _bounds.GetIntercept(matrix.Translation, coordinate, slopes);
		return new(slopes.First, slopes.Second, intercepts.First, intercepts.Second);
	}

	private readonly record struct Line(double SlopeFirst, double SlopeSecond, double InterceptFirst, double InterceptSecond);

	private readonly record struct Cell(int Coordinate, int SlopeFirst, int SlopeSecond, int InterceptFirst, int InterceptSecond);
}
