/*
 * Extracts properties from parametric 3D parts that arrive as serialized bytes plus a map of
 * variable values: named connection points with their placement and profile, the surface area, and
 * shell meshes. Every read runs through the CAD context executor. There the part is restored from
 * its bytes and kept per array instance, its variables are set to the requested values, and it is
 * rebuilt only when an expression changed. Connection points and surface area are computed
 * together and stored in the persistent properties cache under a lock, while meshes are rebuilt on
 * every call. CAD lengths are treated as millimetres and converted to metres.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Eldeza.CadParametricModeling.Implementation;
using Eldeza.CadPlatform;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CommonValueObjects;
using Eldeza.Mesh;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ParametricModeling;
using Eldeza.ParametricModeling.DataDefinition;
using Eldeza.ParametricModeling.PersistentCaches;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.CadInterop.ParametricModeling;
using Prisarix.CadInterop.Objects.Primitives;
using Color = Eldeza.CommonValueObjects.Color;

#pragma warning disable CA1508
#pragma warning disable RCS1003
#pragma warning disable RCS1198
#pragma warning disable CA1826

namespace Eldeza.CadParametricModeling.Implementation;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentParametricModelExtractor : IConcurrentParametricModelExtractor
{
	/// <summary>
	/// Held across the whole look-up, compute and add on the persistent cache, so concurrent
	/// callers with equal input compute the properties once and the rest read the stored result.
	/// </summary>
	private readonly object _syncRoot = new();
	private readonly IConcurrentCadContextExecutor _cadContextExecutor;
	private readonly IConcurrentParametricGraphicPropertiesPersistentCache _parametricGraphicPropertiesPersistentCache;
	/// <summary>
	/// Restored parts keyed by the byte array itself; arrays compare by reference, so an equal but
	/// separate array restores the part again. Read and written only inside executor callbacks.
	/// </summary>
	private readonly Dictionary<byte[], ParametricGraphicBlockTableRecord> _parametricGraphicBlockTableRecords = new();

	public ConcurrentParametricModelExtractor(
		IConcurrentCadContextExecutor cadContextExecutor,
		IConcurrentParametricGraphicPropertiesPersistentCache parametricGraphicPropertiesPersistentCache)
	{
		Guard.ThrowIf.Argument.IsNull(cadContextExecutor, nameof(cadContextExecutor));
		Guard.ThrowIf.Argument.IsNull(parametricGraphicPropertiesPersistentCache, nameof(parametricGraphicPropertiesPersistentCache));

		_cadContextExecutor = cadContextExecutor;
		_parametricGraphicPropertiesPersistentCache = parametricGraphicPropertiesPersistentCache;
	}

	/// <summary>
	/// Names come from the extracted connection points, so a sketch whose contours yield no
	/// connection point contributes no name.
	/// </summary>
	public IReadOnlyList<string> ExtractPlanarSketchesNames(
		CancellationToken cancellationToken, byte[] byteArray, IReadOnlyDictionary<string, string> variablesValues)
	{
		Guard.ThrowIf.Argument.IsNull(byteArray, nameof(byteArray));
		Guard.ThrowIf.Argument.IsNull(variablesValues, nameof(variablesValues));

		return GetOrAddParametricGraphicRecord(cancellationToken, byteArray, variablesValues)
			.ConnectionPoints
			.Select(p => p.Value.Name).ToList();
	}

	public IReadOnlyDictionary<string, ConnectionPointInfo> ExtractConnectionPoints(
		CancellationToken cancellationToken, byte[] byteArray, IReadOnlyDictionary<string, string> variablesValues)
	{
		Guard.ThrowIf.Argument.IsNull(byteArray, nameof(byteArray));
		Guard.ThrowIf.Argument.IsNull(variablesValues, nameof(variablesValues));

		return GetOrAddParametricGraphicRecord(cancellationToken, byteArray, variablesValues).ConnectionPoints;
	}

	public Area ExtractSurfaceArea(
		CancellationToken cancellationToken, byte[] byteArray, IReadOnlyDictionary<string, string> variablesValues)
	{
		Guard.ThrowIf.Argument.IsNull(byteArray, nameof(byteArray));
		Guard.ThrowIf.Argument.IsNull(variablesValues, nameof(variablesValues));

		return GetOrAddParametricGraphicRecord(cancellationToken, byteArray, variablesValues).SurfaceArea;
	}

	public IReadOnlyList<ShellEntity> ConvertToMeshes(
		CancellationToken cancellationToken, byte[] byteArray, Color color, IReadOnlyDictionary<string, string> variablesValues)
	{
		Guard.ThrowIf.Argument.IsNull(byteArray, nameof(byteArray));
		Guard.ThrowIf.Argument.IsNull(color, nameof(color));
		Guard.ThrowIf.Argument.IsNull(variablesValues, nameof(variablesValues));

		// The persistent cache is bypassed here: each call restores or reuses the part, sets the
		// variables and converts it. On cancellation, a failed restore or a failed conversion the
		// list comes back empty.
		var meshesList = new List<ShellEntity>();

		_cadContextExecutor.Execute(env =>
		{
			if (cancellationToken.IsCancellationRequested)
				return;

			var manipulator = env.Mc3DPartsManipulator;

			if (!TryRestore3DPartIfNecessary(byteArray, manipulator, out var parametricGraphicBlockTableRecord))
				return;

			// The set-up and any rebuild must come before TryConvertToMeshes, or the meshes would
			// reflect the geometry left by the previous call.
			SetUpParametricGraphicVariables(cancellationToken, manipulator, parametricGraphicBlockTableRecord, variablesValues);
			
			if (cancellationToken.IsCancellationRequested)
				return;

			var partId = parametricGraphicBlockTableRecord.PartId;

			if (manipulator.TryConvertToMeshes(partId, out var meshes))
				meshesList.AddRange(meshes.Select(mesh => ToMesh(mesh, color)));	
		}, cancellationToken);

		return meshesList;
	}

	private ParametricGraphicProperties GetOrAddParametricGraphicRecord(
		CancellationToken cancellationToken, byte[] byteArray, IReadOnlyDictionary<string, string> variablesValues)
	{
		// The cache key pairs the bytes with the variable values, so the same part under different
		// values is computed and stored separately.
		var parametricGraphic = new ParametricGraphic(byteArray, variablesValues);

		lock (_syncRoot)
		{
			if (!_parametricGraphicPropertiesPersistentCache.TryGetValue(parametricGraphic, out var parametricGraphicRecord))
			{
				parametricGraphicRecord = NewParametricGraphicRecord(cancellationToken, byteArray, variablesValues);
				
				// A cancelled run still returns its partial or default properties to this caller
				// but does not store them, so a later call computes them afresh.
				if (!cancellationToken.IsCancellationRequested)
					_parametricGraphicPropertiesPersistentCache.Add(parametricGraphic, parametricGraphicRecord);
			}

			return parametricGraphicRecord;
		}
	}

	private ParametricGraphicProperties NewParametricGraphicRecord(
		CancellationToken cancellationToken, byte[] byteArray, IReadOnlyDictionary<string, string> variables)
	{
		// These defaults survive when the callback returns early: no connection points, and an
		// area of zero before conversion.
		IReadOnlyDictionary<string, ConnectionPointInfo> connectionPoints = ImmutableDictionary<string, ConnectionPointInfo>.Empty;
		var surfaceAreaInDrawingUnits = 0d;

		_cadContextExecutor.Execute(env =>
		{
			if (cancellationToken.IsCancellationRequested)
				return;

			var manipulator = env.Mc3DPartsManipulator;

			if (!TryRestore3DPartIfNecessary(byteArray, manipulator, out var parametricGraphicBlockTableRecord))
				return;

			SetUpParametricGraphicVariables(cancellationToken, manipulator, parametricGraphicBlockTableRecord, variables);

			var partId = parametricGraphicBlockTableRecord.PartId;

			// A failed area query leaves the area at zero; connection points are still extracted.
			if (manipulator.TryGetSurfaceArea(partId, out var tmpSurfaceAreaInDrawingUnits))
				surfaceAreaInDrawingUnits = tmpSurfaceAreaInDrawingUnits;

			var planarSketchIds = parametricGraphicBlockTableRecord.PlanarSketches;
			connectionPoints = ExtractConnectionPoints(cancellationToken, manipulator, planarSketchIds);
		}, cancellationToken);

		// The CAD area is treated as square millimetres, so 2,500,000 becomes 2.5 square metres.
		// If Area rejects the value, Area.Default is used instead.
		var surfaceArea = Area.TryCreate(ValueObjectsAccess.SquareMeter.FromSquareMillimeter(surfaceAreaInDrawingUnits), out var area)
			? area
			: Area.Default;

		return new ParametricGraphicProperties(connectionPoints, surfaceArea);
	}

	/// <summary>
	/// Returns the stored record for this array instance, or restores the part through the
	/// manipulator and stores the result; a failed restore stores nothing, so the next call tries
	/// again.
	/// </summary>
	private bool TryRestore3DPartIfNecessary(
		byte[] bytes, Mc3DPartsManipulator manipulator,
		[MaybeNullWhen(false)] out ParametricGraphicBlockTableRecord parametricGraphicBlockTableRecord)
	{
		// A part already restored is reused, and its variables keep their last values until the
		// next set-up.
		if (_parametricGraphicBlockTableRecords.TryGetValue(bytes, out parametricGraphicBlockTableRecord))
			return true;

		ObjectId blockTableRecordId = default;
		ParametricModelingImportResult parametricModelingImportResult = default;

		if (!manipulator.Restore3DPartFromBytes(bytes, ref blockTableRecordId, ref parametricModelingImportResult))
		{
			parametricGraphicBlockTableRecord = null;
			return false;
		}

		// The variables are kept with the expressions they had at restore time, and later set-ups
		// use those as the values to fall back to.
		parametricGraphicBlockTableRecord =
			new ParametricGraphicBlockTableRecord(
				blockTableRecordId,
				parametricModelingImportResult.PartId,
				parametricModelingImportResult.Variables.ToList(),
				parametricModelingImportResult.PlanarSketches.Select(s => s.ObjectId).ToList());

		_parametricGraphicBlockTableRecords.Add(bytes, parametricGraphicBlockTableRecord);

		return true;
	}

	private static void SetUpParametricGraphicVariables(
		CancellationToken cancellationToken,
		Mc3DPartsManipulator manipulator,
		ParametricGraphicBlockTableRecord parametricGraphicBlockTableRecord, IReadOnlyDictionary<string, string> newVariableValues)
	{
		var isAtLeastOneChange = false;
		var blockTableRecordId = parametricGraphicBlockTableRecord.BlockTableRecordId;
		// Reused as the buffer that TryGetVariable fills for each variable; a variable that cannot
		// be read is skipped and never written.
		Variable variable = default;

		foreach (var restoredVariable in parametricGraphicBlockTableRecord.Variables)
		{
			if (cancellationToken.IsCancellationRequested)
				return;

			// A variable the caller leaves out goes back to the expression it was restored with, so
			// a result never depends on the values of an earlier call. A variable is written only
			// when that value differs from the current expression, compared case-insensitively.
			// Names the part does not define are ignored.
			var newVariableValue = newVariableValues.TryGetValue(restoredVariable.Name, out var value)
				? value
				: restoredVariable.Expression;

			if (manipulator.TryGetVariable(blockTableRecordId, restoredVariable.VariableId, ref variable) &&
				!variable.Expression.Equals(newVariableValue, StringComparison.OrdinalIgnoreCase))
			{
				manipulator.TrySetVariableExpression(blockTableRecordId, variable.VariableId, newVariableValue);
				isAtLeastOneChange = true;
			}
		}

		// Skipping the rebuild when no expression changed lets repeated calls with the same values
		// reuse the current geometry.
		if (isAtLeastOneChange)
		{
			if (cancellationToken.IsCancellationRequested)
				return;

			manipulator.RebuildContent(parametricGraphicBlockTableRecord.PartId);
		}
	}

	private static IReadOnlyDictionary<string, ConnectionPointInfo> ExtractConnectionPoints(
		CancellationToken cancellationToken, Mc3DPartsManipulator manipulator, IReadOnlyList<Guid> planarSketchIds)
	{
		// Sketches that cannot be read or give no connection point are skipped. When two sketches
		// share a name, TryAdd keeps the first one.
		var result = new Dictionary<string, ConnectionPointInfo>();

		foreach (var planarSketchId in planarSketchIds)
		{
			// A cancel part-way through discards every connection point found so far rather than
			// returning a partial set.
			if (cancellationToken.IsCancellationRequested)
				return ImmutableDictionary<string, ConnectionPointInfo>.Empty;

			PlanarSketch planarSketch = default;

			if (!manipulator.TryGetPlanarSketch(planarSketchId, ref planarSketch))
				continue;

			var connectionPoint = ToConnectionPoint(planarSketch);

			if (connectionPoint is not null)
				result.TryAdd(planarSketch.Name, connectionPoint);
		}

		return result;
	}

	/// <summary>
	/// Vertex coordinates go from millimetres to metres, faces are passed through unchanged, and
	/// the colour is attached to the whole shell.
	/// </summary>
	private static ShellEntity ToMesh(Prisarix.CadInterop.Objects.Primitives.Mesh mesh, Color color)
	{
		static Position3D ToPosition3D(CadPoint3D v) =>
			new(ValueObjectsAccess.Meter.FromMillimeter(v.X),
				ValueObjectsAccess.Meter.FromMillimeter(v.Y),
				ValueObjectsAccess.Meter.FromMillimeter(v.Z));

		return new ShellEntity(
			new Eldeza.Mesh.Mesh(mesh.Vertices.Select(ToPosition3D).ToList(), mesh.Faces),
			color);
	}

	/// <summary>
	/// The first contour that is a polyline or a circle decides, and its result is returned even
	/// when null, with no fall-back to lines. Only a sketch with neither kind is tried as four
	/// separate line segments.
	/// </summary>
	private static ConnectionPointInfo? ToConnectionPoint(PlanarSketch planarSketch)
	{
		foreach (var planarSketchContentItem in planarSketch.Contours)
		{
			if (planarSketchContentItem is PolylinePlanarSketchContour polylineContour)
			{
				var positions = polylineContour.Points.Select(ToPosition3D).ToArray();
				return TryCreateFromPolyline(planarSketch, positions);
			}
			if (planarSketchContentItem is CirclePlanarSketchContour circleContour)
			{
				return TryCreateFromCircleArc(planarSketch, circleContour);
			}
		}

		return TryCreateFromLines(planarSketch);
	}

	private static ConnectionPointInfo? TryCreateFromCircleArc(
		PlanarSketch planarSketch, CirclePlanarSketchContour circlePlanarSketchContour)
	{
		// Width and height both take the diameter: a radius of 25 mm gives 50 mm, that is 0.05 m,
		// for an ellipse with equal axes.
		if (!Length.TryCreate(ValueObjectsAccess.Meter.FromMillimeter(2 * circlePlanarSketchContour.Radius), out var width))
			return null;

		var axis1 = ToVector3(planarSketch.Axis1);
		var axis2 = ToVector3(planarSketch.Axis2);
		var normal = ToVector3(planarSketch.Normal);
		var origin = ToPosition3D(circlePlanarSketchContour.Center);

		// The origin is the circle's centre; the axes come from the sketch and are normalized by
		// ToVector3.
		var transformationMatrix = new TransformationMatrix(origin, axis1, axis2, normal);

		return new ConnectionPointInfo(
			planarSketch.Name, transformationMatrix, PipeProfileType.Ellipse, width, width);
	}

	private static ConnectionPointInfo? TryCreateFromLines(PlanarSketch planarSketch)
	{
		var segments = planarSketch.Contours
			.OfType<LinePlanarSketchContour>()
			.Select(c => (ToPosition3D(c.StartPoint), ToPosition3D(c.EndPoint)))
			.ToList();

		// A rectangle needs exactly four line contours; contours of other kinds in the sketch play
		// no part here.
		if (segments.Count != 4)
			return null;

		// The chain starts at the first segment's end and walks from segment to segment, appending
		// each one's far end. With segments (A,B), (B,C), (D,C), (D,A) the positions become B, C,
		// D, A.
		var positions = new List<Position3D>(4) { segments[0].Item2 };
		segments.RemoveAt(0);

		while (segments.Any())
		{
			var previousPoint = positions[^1];

			var index = segments.FindIndex(l => previousPoint.Equals(l.Item1, Meter.Epsilon));

			if (index != -1)
				positions.Add(segments[index].Item2);
			else
			{
				// A segment drawn the other way round is matched by its end, and its start is
				// appended instead. If neither end touches, the segments do not form one chain and
				// no connection point is made.
				index = segments.FindIndex(l => previousPoint.Equals(l.Item2, Meter.Epsilon));

				if (index != -1)
					positions.Add(segments[index].Item1);
				else
					return null;
			}

			segments.RemoveAt(index);
		}

		return TryCreateFromPolyline(planarSketch, positions);
	}

	/// <summary>
	/// A rectangular profile from its four corners in order: the first side is the width, the second the height,
	/// the centre the connection point's origin on the sketch's plane. Any other count of corners, or a side Length
	/// rejects, yields no connection point.
	/// </summary>
	private static ConnectionPointInfo? TryCreateFromPolyline(PlanarSketch planarSketch, IReadOnlyList<Position3D> positions)
	{
		if (positions.Count != 4
			|| !Length.TryCreate(positions[0].DistanceTo(positions[1]).Meter, out var width)
			|| !Length.TryCreate(positions[1].DistanceTo(positions[2]).Meter, out var height))
			return null;

		// Midpoint of the diagonal from corner 0 to corner 2. Corners (0,0,0), (0.2,0,0),
		// (0.2,0.1,0), (0,0.1,0) in metres give width 0.2, height 0.1 and origin (0.1,0.05,0).
		var origin = new Position3D(
			(positions[0].X + positions[2].X) / 2,
			(positions[0].Y + positions[2].Y) / 2,
			(positions[0].Z + positions[2].Z) / 2);
		// Orientation comes from the sketch's own axes and normal, not from the corner positions.
		var transformationMatrix = new TransformationMatrix(origin, ToVector3(planarSketch.Axis1), ToVector3(planarSketch.Axis2), ToVector3(planarSketch.Normal));

		return new ConnectionPointInfo(planarSketch.Name, transformationMatrix, PipeProfileType.Rect, width, height);
	}

	/// <summary>
	/// Treats CAD coordinates as millimetres, so 1500 becomes 1.5 m.
	/// </summary>
	private static Position3D ToPosition3D(CadPoint3D point) =>
		new(ValueObjectsAccess.Meter.FromMillimeter(point.X),
			ValueObjectsAccess.Meter.FromMillimeter(point.Y),
			ValueObjectsAccess.Meter.FromMillimeter(point.Z));

	/// <summary>
	/// Normalized so the transformation axes have unit length whatever the magnitude of the CAD
	/// vector.
	/// </summary>
	private static Vector3 ToVector3(CadVector3D vector) =>
		new Vector3(vector.X, vector.Y, vector.Z).Normalize();

	/// <summary>
	/// Holds what one restore produced: the block record, the part, its variables with the
	/// expressions they were restored with, and the ids of its planar sketches.
	/// </summary>
	private sealed record ParametricGraphicBlockTableRecord(
		ObjectId BlockTableRecordId, Guid PartId, IReadOnlyList<Variable> Variables, IReadOnlyList<Guid> PlanarSketches);
}
