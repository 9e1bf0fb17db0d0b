#nullable enable

using Eldeza.CadViewEntities;
using Eldeza.Geometry;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.ViewReferences;

using Prisarix.Collections.WriteProtected.Constant.List;

using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments
{
	/// <summary>
	/// Provides visitors for custom grips of clip view reference.
	/// </summary>
	internal readonly struct ClipCustomGripDataVisitor : IClipGripVisitor<ICustomGripData>
	{
		private readonly InstanceGrip _grip;
		private readonly ConstantList<Position3D> _contour;
		private readonly TransformationMatrixStruct _localToWorld;

		/// <summary>
		/// Initializes a new instance of the <see cref="ClipCustomGripDataVisitor"/> struct.
		/// </summary>
		public ClipCustomGripDataVisitor(InstanceGrip grip, ConstantList<Position3D> contour, in TransformationMatrixStruct localToWorld)
		{
			Guard.ThrowIf.Argument.IsNull(grip, nameof(grip));
			// The contour struct must be initialized. Checking IsValid rejects a default
			// ConstantList.
			Guard.ThrowIf.Argument.IsStructNotInitialized(contour.IsValid, nameof(contour));
			_grip = grip;
			_contour = contour;
			_localToWorld = localToWorld;
		}

		/// <summary>
		/// Visits a clip vertex grip and returns custom grip data for it.
		/// </summary>
		/// <returns>Newly created grip custom data.</returns>
		public ICustomGripData VisitVertex(int vertexIndex, bool isTop)
		{
			// Vertex grips get default grip data; the vertex index and top flag do not affect the
			// result.
			return new DefaultCustomGripData(_grip);
		}

		/// <summary>
		/// Visits a clip edge grip and returns custom grip data drawn along the edge's direction in
		/// world coordinates.
		/// </summary>
		/// <returns>Newly created grip custom data.</returns>
		public ICustomGripData VisitEdge(int firstVertexIndex, int lastVertexIndex, bool isTop)
		{
			// Top and bottom edges run parallel, so the direction is taken from the contour itself.
			var first = _localToWorld.Transform(_contour[firstVertexIndex]);
			var last = _localToWorld.Transform(_contour[lastVertexIndex]);
			return new ClipEdgeCustomGripData(_grip, (last - first).ToVector3());
		}

		/// <summary>
		/// Visits a clip pan content grip and returns custom grip data for it.
		/// </summary>
		/// <returns>Newly created grip custom data.</returns>
		public ICustomGripData VisitPanContent()
		{
			return new ClipPanContentCustomGripData(_grip);
		}
	}
}
