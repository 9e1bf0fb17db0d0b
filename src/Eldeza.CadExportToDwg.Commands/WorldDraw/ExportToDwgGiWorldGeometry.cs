/*
 * Turns world-draw geometry calls into entities in a drawing's model space and block table.
 * Points, vectors and lengths are scaled into drawing units by the scale factor, and points go
 * through the current model transform before they are written. Each primitive is created,
 * appended, and then given the current sub-entity traits. Shells do not become entities directly:
 * each one is turned into a mesh, stored as a block definition through the cache, and placed as a
 * block reference. While a prism clip boundary is active, every block reference placed also gets a
 * spatial filter built from that boundary.
 */
using IGiWorldDraw = Eldeza.CadViewEntities.IGiWorldDraw;
using IGiWorldGeometry = Eldeza.CadViewEntities.IGiWorldGeometry;
using IGiGeometry = Eldeza.CadViewEntities.IGiGeometry;
using IGiSubEntityTraits = Eldeza.CadViewEntities.IGiSubEntityTraits;
using GiSubEntityTraitsCookie = Eldeza.CadViewEntities.GiSubEntityTraitsCookie;
using MTextData = Eldeza.CadViewEntities.MTextData;
using GraphicController = Eldeza.CadViewEntities.GraphicController;
using System;
using System.Collections;
using System.Collections.Generic;

using Eldeza.CadExportToDwg.Commands.SubEntityTraits;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.Geometry;
using Prisarix.Scaffolding;

using Eldeza.CadGeometryConverters;
using Eldeza.CadViewEntities;
using Eldeza.Geometry;
using Eldeza.Mesh;
using Eldeza.CadPlatform.Cookies;
using Eldeza.Utils;

namespace Eldeza.CadExportToDwg.Commands.WorldDraw
{
	internal sealed partial class ExportToDwgGiWorldGeometry : IExportToDwgGiWorldGeometry
	{
		/// <summary>
		/// Supplies the block definition id for each shell mesh, so identical meshes can share a
		/// single definition.
		/// </summary>
		private readonly MeshToBlockTableRecordCache _meshToBlockTableRecordCache;
		/// <summary>
		/// Stack of model transforms; the top entry is the transform in effect, and identity
		/// applies when the stack is empty.
		/// </summary>
		private readonly Stack<TransformationMatrixStruct> _transformations = new Stack<TransformationMatrixStruct>();
		/// <summary>
		/// Factor that turns meters into drawing units for points, lengths, distances and clip
		/// values, but not for directions or angles.
		/// </summary>
		private readonly PositiveScalar _dwgScale;
		private readonly IDbBlockTable _destinationBlockTable;
		private readonly IDbBlockTableRecord _destinationModelSpace;
		/// <summary>
		/// Null when no clip is active; set by PushPrismClipBoundaryScoped and cleared when its
		/// cookie is disposed.
		/// </summary>
		private PrismClipBoundary _prismClipBoundary;

		public ExportToDwgGiWorldGeometry(
			MeshToBlockTableRecordCache meshToBlockTableRecordCache,
			IDbBlockTable destinationBlockTable,
			IDbBlockTableRecord destinationModelSpace,
			PositiveScalar dwgScale,
			IGiSubEntityTraitsForExport giSubEntityTraitsForExport)
		{
			Guard.ThrowIf.Argument.IsNull(meshToBlockTableRecordCache, nameof(meshToBlockTableRecordCache));
			Guard.ThrowIf.Argument.IsNull(destinationBlockTable, nameof(destinationBlockTable));
			Guard.ThrowIf.Argument.IsNull(giSubEntityTraitsForExport, nameof(giSubEntityTraitsForExport));
			Guard.ThrowIf.Argument.IsNull(destinationModelSpace, nameof(destinationModelSpace));

			_meshToBlockTableRecordCache = meshToBlockTableRecordCache;
			_destinationBlockTable = destinationBlockTable;
			_destinationModelSpace = destinationModelSpace;
			_dwgScale = dwgScale;
			GiSubEntityTraitsForExport = giSubEntityTraitsForExport;
		}

		public IGiSubEntityTraitsForExport GiSubEntityTraitsForExport { get; }

		/// <summary>
		/// The block must already be in the destination block table; the reference is placed in
		/// model space using the current transform.
		/// </summary>
		public void AddBlockReference(ObjectId blockTableRecordId)
		{
			Guard.ThrowIf.Precondition.Failed(_destinationBlockTable.Has(blockTableRecordId),
				$"Destination block table does not contains block with id {blockTableRecordId}");

			// The same orthogonalized transform is used both to place the reference and to compute
			// its clip, so the filter is expressed in the same frame as the block.
			var transform = CurrentTransform.Orthogonalize();

			// The translation is scaled with the drawing scale as the matrix is converted; for
			// example, a 2 m offset at scale 1000 becomes 2000 units.
			var blockReference = CadPrimitivesFactory.CreateBlockReference(_destinationModelSpace.NewEntry<IDbBlockReference>(), blockTableRecordId, transform.ToCadMatrix((double)_dwgScale)).Append();
			using (blockReference.ToCookie())
			{
				// Traits are applied after Append and inside the ToCookie scope, which is the
				// order used for every entity created here.
				blockReference.SetTraits(GiSubEntityTraitsForExport);
				if (_prismClipBoundary is not null)
				{
					SetSpatialFilter(blockReference, _prismClipBoundary, transform);
				}
			}
		}

		/// <summary>
		/// Maps the prism, which was captured with the transform in effect when it was pushed, into
		/// the block's own space. Contour points, elevation and clip distances are scaled into
		/// drawing units, while the normal is left unscaled because it is a direction.
		/// </summary>
		private void SetSpatialFilter(IDbBlockReference blockReference, PrismClipBoundary clipBoundary, in TransformationMatrixStruct blockReferenceTransform)
		{
			var blockSpaceDefinition = ClipFilterBlockSpaceCalculator.Calculate(clipBoundary, blockReferenceTransform);

			var spatialFilterDefinition = new SpatialFilterDefinition(
				blockSpaceDefinition.Contour.Select(position2D => ToCadPoint(position2D)).ToArray(),
				ToCadVector(blockSpaceDefinition.Normal),
				ToCadValue(blockSpaceDefinition.Elevation),
				ToCadValue(blockSpaceDefinition.FrontClip),
				ToCadValue(blockSpaceDefinition.BackClip)
			);

			// The filter keeps the geometry inside the contour defined above.
			blockReference.SetSpatialFilter(spatialFilterDefinition, isInverted: false);
		}

		private TransformationMatrixStruct CurrentTransform =>
			_transformations.TryPeek(out var result) ? result : TransformationMatrixStruct.Identity;

		public TransformationMatrixStruct GetModelToWorldTransform() => CurrentTransform;

		/// <summary>
		/// The inverse of the top transform, or of identity when the stack is empty.
		/// </summary>
		public TransformationMatrixStruct GetWorldToModelTransform() => CurrentTransform.Inverse();

		/// <summary>
		/// Builds a plane-to-world transform from the normal and pushes it through the matrix
		/// overload.
		/// </summary>
		public void PushModelTransform(Vector3 normal)
		{
			var transform = normal.PlaneToWorld();
			PushModelTransform(in transform);
		}

		void IGiGeometry.PushModelTransform(in TransformationMatrixStruct matrix)
		{
			PushModelTransform(in matrix);
		}

		/// <summary>
		/// Each call must match an earlier push; calling it on an empty stack throws from
		/// Stack.Pop.
		/// </summary>
		public void PopModelTransform()
		{
			_transformations.Pop();
		}

		public IDisposable PushPlanarClipBoundaryScoped(BoundingBox3D clipBox)
		{
			// Not implemented
			return NoOpDisposable.Instance;
		}

		/// <summary>
		/// Only one prism clip can be active at a time, so the returned cookie must be disposed
		/// before the next push. Only block references placed while the clip is active receive the
		/// filter.
		/// </summary>
		public IDisposable PushPrismClipBoundaryScoped(ReadOnlyList<Position3D> baseContour, Meter minZ, Meter maxZ)
		{
			Guard.ThrowIf.Argument.IsStructNotInitialized(baseContour.IsValid, nameof(baseContour));
			Guard.ThrowIf.Precondition.Failed(_prismClipBoundary is null, "Nested clip boundaries are not exported");

			// The Z coordinate of each base vertex is dropped; the height of the prism comes only
			// from minZ and maxZ.
			var loop2D = baseContour.ToConstantList((Position3D position3D) => position3D.WithoutZCoordinate());
			// The current transform is recorded at push time, so transforms pushed or popped later
			// do not move the boundary.
			_prismClipBoundary = new PrismClipBoundary(CurrentTransform, loop2D, minZ, maxZ);
			return new PrismClipBoundaryCookie(this);
		}

		private sealed class PrismClipBoundaryCookie : Disposable
		{
			private readonly ExportToDwgGiWorldGeometry _geometry;
	
			public PrismClipBoundaryCookie(ExportToDwgGiWorldGeometry geometry)
			{
				Guard.ThrowIf.Argument.IsNull(geometry, nameof(geometry));

				_geometry = geometry;
			}

			/// <summary>
			/// Clearing the field ends clipping and allows a new boundary to be pushed.
			/// </summary>
			protected override void FreeManagedResources()
			{
				_geometry._prismClipBoundary = null;
			}
		}

		private sealed partial class SpanWrapper<T> : IReadOnlyList<T> where T : unmanaged
		{
			/// <summary>
			/// Points at memory that was pinned by the caller; it is valid only while the caller's
			/// fixed block is still running.
			/// </summary>
			private readonly nint _pointer;

			public IEnumerator<T> GetEnumerator()
			{
				for (var i = 0; i < Count; i++)
				{
					yield return this[i];
				}
			}

			IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

			public int Count { get; }

			public unsafe T this[int index]
			{
				get
				{
					Guard.ThrowIf.Argument.OutOfRange(index, 0, Count - 1, nameof(index));
					// A fresh span is built over the pinned memory on each access, after the index
					// is checked against Count.
					return new ReadOnlySpan<T>(_pointer.ToPointer(), Count)[index];
				}
			}
		}




		/// <summary>
		/// The center and normal go through the Wcs conversions, and the radius is scaled into
		/// drawing units.
		/// </summary>
		public void Circle(Position3D center, Length radius, Vector3 normal)
		{
			Guard.ThrowIf.Argument.IsNull(radius, nameof(radius));
			var circle = CadPrimitivesFactory.CreateCircle(_destinationModelSpace.NewEntry<IDbCircle>(), ToWcsCadPoint(center), ToWcsCadVector(normal), ToCadLength(radius)).Append();
			using (circle.ToCookie())
			{
				circle.SetTraits(GiSubEntityTraitsForExport);
			}
		}

		public void Circle(Position3D firstPoint, Position3D secondPoint, Position3D thirdPoint)
		{
			throw new NotImplementedException();
		}

		public void CircularArc(Position3D center, Length radius, Vector3 normal, Vector3 startVector, Angle sweepAngle, ArcType arcType)
		{
			Guard.ThrowIf.Argument.IsNull(radius, nameof(radius));

			if (arcType != ArcType.Simple)
				throw new NotImplementedException();

			// Angles run from the start vector's rotation about the normal; for example, a start
			// of 0.5 rad with a sweep of 1.0 rad gives an end angle of 1.5 rad.
			var arcStartAngle = GetWcsRotation(normal, startVector);
			var arcEndAngle = arcStartAngle + sweepAngle;

			var arc = CadPrimitivesFactory.CreateArc(
				_destinationModelSpace.NewEntry<IDbArc>(),
				ToWcsCadPoint(center),
				ToWcsCadVector(normal),
				radius: ToCadLength(radius),
				startAngle: ToCadAngle(arcStartAngle),
				endAngle: ToCadAngle(arcEndAngle)
			).Append();

			using (arc.ToCookie())
			{
				arc.SetTraits(GiSubEntityTraitsForExport);
			}
		}

		/// <summary>
		/// Each vertex becomes a separate 3D polyline vertex entity in list order.
		/// </summary>
		public void Polyline(IReadOnlyList<Position3D> vertices, Vector3 normal)
		{
			Guard.ThrowIf.Argument.IsNull(vertices, nameof(vertices));

			// An empty list creates no entity at all, instead of an empty polyline.
			if (vertices.Count == 0)
			{
				return;
			}

			var polyline = CadPrimitivesFactory.Create3DPolyline(_destinationModelSpace.NewEntry<IDb3DPolyline>()).Append();
		
			using (polyline.ToCookie())
			{
				polyline.SetTraits(GiSubEntityTraitsForExport);

				AddVertices(polyline, vertices.ToReadOnly());
			}
		}

		public unsafe void Polyline(ReadOnlySpan<Position3D> vertices, Vector3 normal)
		{
			// The span is pinned so the wrapper can read it through a pointer; the list overload
			// runs inside the fixed block while the pin holds.
			fixed (Position3D* pointer = &vertices.GetPinnableReference())
			{
				Polyline(
					vertices: new SpanWrapper<Position3D>(pointer, vertices.Length),
					normal: normal);
			}

		}

		public void Line(Position3D start, Position3D end, Vector3 normal)
		{
			var line = CadPrimitivesFactory.CreateLine(_destinationModelSpace.NewEntry<IDbLine>(), ToWcsCadPoint(start), ToWcsCadPoint(end)).Append();
			using (line.ToCookie())
			{
				line.SetTraits(GiSubEntityTraitsForExport);
			}
		}


		public void WorldLine(
			Position3D first,
			Position3D second)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Uses the same steps as Polyline, except that the vertices are first wrapped in a
		/// CyclicCollection.
		/// </summary>
		public void Polygon(IReadOnlyList<Position3D> vertices)
		{
			Guard.ThrowIf.Argument.IsNull(vertices, nameof(vertices));

			if (vertices.Count == 0)
			{
				return;
			}

			var polyline = CadPrimitivesFactory.Create3DPolyline(_destinationModelSpace.NewEntry<IDb3DPolyline>()).Append();

			using (polyline.ToCookie())
			{
				polyline.SetTraits(GiSubEntityTraitsForExport);

				AddVertices(polyline, new CyclicCollection<Position3D>(vertices).ToReadOnly());
			}
		}	

		public unsafe void Polygon(ReadOnlySpan<Position3D> vertices)
		{
			fixed (Position3D* pointer = &vertices.GetPinnableReference())
			{
				Polygon(
					vertices: new SpanWrapper<Position3D>(pointer, vertices.Length));
			}
		}

		/// <summary>
		/// Returns without adding anything when either list is empty; otherwise the mesh is placed
		/// as a block reference using the current transform and clip.
		/// </summary>
		public void Shell(
			IReadOnlyList<Position3D> vertices,
			IReadOnlyList<int> indices)
		{
			Guard.ThrowIf.Argument.IsNull(indices, nameof(indices));
			Guard.ThrowIf.Argument.IsNull(vertices, nameof(vertices));

			if (vertices.Count == 0 || indices.Count == 0)
			{
				return;
			}

			var mesh = new Eldeza.Mesh.Mesh(vertices, indices);
			// The cache returns the definition id, and AddBlockReference then checks that this id
			// is present in the destination block table.
			var blockTableRecordId = _meshToBlockTableRecordCache.GetOrAddBlockTableRecord(mesh);
			AddBlockReference(blockTableRecordId);
		}

		/// <summary>
		/// Both spans are copied to arrays so the list overload can hold onto them.
		/// </summary>
		public void Shell(
			ReadOnlySpan<Position3D> vertices,
			ReadOnlySpan<int> indices)
		{
			Shell((IReadOnlyList<Position3D>)vertices.ToArray(), (IReadOnlyList<int>)indices.ToArray());
		}

		public void Shell(
			ReadOnlySpan<Position3D> vertices,
			IReadOnlyList<int> indices)
		{
			Guard.ThrowIf.Argument.IsNull(indices, nameof(indices));

			Shell((IReadOnlyList<Position3D>)vertices.ToArray(), indices);
		}


		public void XLine(Position3D firstPoint, Position3D secondPoint)
		{
			throw new NotImplementedException();
		}

		public void Ray(Position3D basePoint, Position3D throughPoint)
		{
			throw new NotImplementedException();
		}

		#region Private methods

		/// <summary>
		/// Each vertex is added to the polyline as its own entry and gets the same traits as the
		/// polyline.
		/// </summary>
		private void AddVertices(IDb3DPolyline polyline, ReadOnlyList<Position3D> vertices)
		{
			foreach (var position in vertices)
			{
				var vertex = CadPrimitivesFactory.Create3DPolylineVertex(polyline.NewEntry<IDb3DPolylineVertex>(), ToWcsCadPoint(position)).Append();
				using (vertex.ToCookie())
				{
					vertex.SetTraits(GiSubEntityTraitsForExport);
				}
			}
		}

		/// <summary>
		/// Scales each coordinate by the drawing scale; for example, 1.2 m at scale 1000 becomes
		/// 1200.
		/// </summary>
		private CadPoint3D ToCadPoint(Position3D point3D) =>
			point3D.ToCadPoint((double)_dwgScale);

		private CadPoint2D ToCadPoint(Position2D point2D) =>
			point2D.ToCadPoint((double)_dwgScale);

		/// <summary>
		/// Directions are not scaled, because scaling would change their length but not where they
		/// point.
		/// </summary>
		private static CadVector3D ToCadVector(Vector3 vector3D) =>
			vector3D.ToCadVector();

		private double ToCadLength(Length length) => ToCadValue(length.Meter);
		private double ToCadDistance(Distance distance) => ToCadValue(distance.Meter);


		/// <summary>
		/// Converts the value to plain meters and then multiplies by the scale; for example, 0.25 m
		/// at scale 100 gives 25.
		/// </summary>
		private double ToCadValue(Meter meter) =>
			Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess.Meter.ValueInMeter(meter) * (double)_dwgScale;

		/// <summary>
		/// Angles are passed through in radians with no scaling, since the drawing scale does not
		/// change them.
		/// </summary>
		private static double ToCadAngle(Angle angle) =>
			Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess.Radian.ValueInRadian(angle.Radian);

		#endregion
	}
}
