#nullable enable

using System;
using System.Collections.Generic;
using System.Linq;

using Prisarix.Common.ValueObjects.Common;

using Eldeza.CadViewEntities;
using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;

namespace Eldeza.CadViewDocuments
{
	/// <summary>
	/// Represents a circular arc trace graphic symbol representation, which inherits from CircularArcRepresentation and implements the ITraceGraphicSymbolRepresentation interface.
	/// </summary>
	[TraceGraphicSymbolRepresentation]
	internal sealed class CircularArcTraceGraphicSymbolRepresentation : CircularArcRepresentation, ITraceGraphicSymbolRepresentation
	{
		/// <summary>
		/// Gets the trace segment interpolation mode.
		/// </summary>
		public TraceSegmentInterpolation TraceSegmentInterpolation => TraceSegmentInterpolation.CircularArc;

		/// <summary>
		/// Gets the bounding box of the trace graphic symbol.
		/// </summary>
		public BoundingBox3D GetBoundBox(IAxis axis, ITraceGraphicSymbolData traceGraphicSymbolData)
		{
			Guard.ThrowIf.Argument.IsNull(axis, nameof(axis));
			Guard.ThrowIf.Argument.IsNull(traceGraphicSymbolData, nameof(traceGraphicSymbolData));

			IReadOnlyList<Position3D> interpolationPoints = axis.InterpolationPoints;
			IReadOnlyList<Position3D> offsetPoints = traceGraphicSymbolData.OffsetPoints;
			// Bounds are taken from the offset points, so they match what Draw renders.
			return GetBoundBox(ApplyOffset(interpolationPoints, offsetPoints));
		}

		/// <summary>
		/// Draws the trace graphic symbol.
		/// </summary>
		public void Draw(IAxis axis, ITraceGraphicSymbolData traceGraphicSymbolData, IGiGeometry geometry)
		{
			Guard.ThrowIf.Argument.IsNull(axis, nameof(axis));
			Guard.ThrowIf.Argument.IsNull(traceGraphicSymbolData, nameof(traceGraphicSymbolData));
			Guard.ThrowIf.Argument.IsNull(geometry, nameof(geometry));

			IReadOnlyList<Position3D> interpolationPoints = axis.InterpolationPoints;
			IReadOnlyList<Position3D> offsetPoints = traceGraphicSymbolData.OffsetPoints;
			Draw(ApplyOffset(interpolationPoints, offsetPoints), geometry);
		}

		/// <summary>
		/// Draws the trace graphic symbol with a grip and offset.
		/// </summary>
		public void Draw(IAxis axis, ITraceGraphicSymbolData traceGraphicSymbolData, IGiGeometry geometry, InstanceGrip grip, SpaceVector offset)
		{
			Guard.ThrowIf.Argument.IsNull(axis, nameof(axis));
			Guard.ThrowIf.Argument.IsNull(traceGraphicSymbolData, nameof(traceGraphicSymbolData));
			Guard.ThrowIf.Argument.IsNull(geometry, nameof(geometry));
			Guard.ThrowIf.Argument.IsNull(grip, nameof(grip));

			IReadOnlyList<Position3D> interpolationPoints = axis.InterpolationPoints;
			IReadOnlyList<Position3D> offsetPoints = traceGraphicSymbolData.OffsetPoints;
			Draw(ApplyOffset(interpolationPoints, offsetPoints), geometry, grip, offset);
		}

		public IReadOnlyList<DefaultCustomGripData> GetGripPoints(IAxis axis,
			ITraceGraphicSymbolData traceGraphicSymbolData, TransformationMatrix ownerTransformation,
			IReadOnlyList<InstanceGrip> grips)
		{
			Guard.ThrowIf.Argument.IsNull(axis, nameof(axis));
			Guard.ThrowIf.Argument.IsNull(traceGraphicSymbolData, nameof(traceGraphicSymbolData));
			Guard.ThrowIf.Argument.IsNull(ownerTransformation, nameof(ownerTransformation));
			Guard.ThrowIf.Argument.IsNull(grips, nameof(grips));

			IReadOnlyList<Position3D> interpolationPoints = axis.InterpolationPoints;
			IReadOnlyList<Position3D> offsetPoints = traceGraphicSymbolData.OffsetPoints;

			// The check is on the raw interpolation points before offsets apply. ApplyOffset
			// returns as many points as there are interpolation points, so the base helper's own
			// count check gives the same result.
			if (interpolationPoints.Count < 2)
			{
				return Array.Empty<DefaultCustomGripData>();
			}

			// The direction and last-point flag from the base helper are discarded; every grip
			// gets the same default data.
			return GetGripDatas(ApplyOffset(interpolationPoints, offsetPoints), ownerTransformation,
				grips, (grip, _, _) => new DefaultCustomGripData(grip, GraphicSymbolGripDataTraits.Instance));
		}

		/// <summary>
		/// Applies the offset to the interpolation points.
		/// </summary>
		private static IReadOnlyList<Position3D> ApplyOffset(IReadOnlyList<Position3D> interpolationPoints, IReadOnlyList<Position3D> offsetPoints)
		{
			var result = new List<Position3D>();
			// Only the first offsetPoints.Count points are offset, and the rest are copied
			// unchanged. Each interpolation point is shifted by its offset point.
			if (interpolationPoints.Count > offsetPoints.Count)
			{
				result.AddRange(offsetPoints.Select((x, i) => interpolationPoints[i] + x));
				for (int i = offsetPoints.Count; i < interpolationPoints.Count; ++i)
				{
					result.Add(interpolationPoints[i]);
				}
			}
			else
			{
				// Offsets cover every interpolation point, so each one is shifted by its offset
				// point. Any extra offset points are ignored.
				result.AddRange(interpolationPoints.Select((x, i) => x + offsetPoints[i]));
			}
			return result;
		}
	}
}
