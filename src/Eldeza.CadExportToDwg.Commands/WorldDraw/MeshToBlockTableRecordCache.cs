/*
 * Turns each distinct Mesh into one block table record holding SubD mesh entities, and caches the
 * block's ObjectId. A second request for an equal mesh returns the cached id without adding a
 * block. Meshes larger than the face limit are cut by MeshSplitter into pieces, each with its own
 * compacted vertex list. One point list, built with the DWG scale, is refilled for every piece.
 * Blocks are named from the cache size at creation time, so they are numbered in the order meshes
 * are first seen.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadViewEntities;
using Eldeza.CadExportToDwg.Commands.SubEntityTraits;
using Prisarix.CadInterop.Collections;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using CadPoint3DList = Eldeza.CadViewEntities.CadPoint3dList;

namespace Eldeza.CadExportToDwg.Commands.WorldDraw;

using Mesh = Eldeza.Mesh.Mesh;

internal sealed class MeshToBlockTableRecordCache
{
	private const string StaticGraphicBlockNameFormat = "EldezaStaticGraphic.{0}";
	/// <summary>
	/// With the default of 1024 faces, each piece holds at most 3072 face indices.
	/// </summary>
	private const int DefaultMaxFacesInMeshCount = 1024;

	private readonly IDbBlockTable _blockTable;
	private readonly CadPoint3DList _pointList;
	private readonly MeshSplitter _meshSplitter;
	/// <summary>
	/// Lookups use the Mesh's own Equals and GetHashCode.
	/// </summary>
	private readonly Dictionary<Mesh, ObjectId> _blocksWithDbMesh = new();

	public MeshToBlockTableRecordCache(
		IDbBlockTable blockTable,
		PositiveScalar dwgScale,
		int maxFacesInMeshCount = DefaultMaxFacesInMeshCount)
	{
		Guard.ThrowIf.Argument.IsNull(blockTable, nameof(blockTable));

		_blockTable = blockTable;
		_pointList = new CadPoint3DList((double)dwgScale);
		_meshSplitter = new MeshSplitter(maxFacesInMeshCount);
	}

	public ObjectId GetOrAddBlockTableRecord(Mesh mesh)
	{
		Guard.ThrowIf.Argument.IsNull(mesh, nameof(mesh));

		// A cache hit returns before any database object is created.
		if (_blocksWithDbMesh.TryGetValue(mesh, out ObjectId objectId))
			return objectId;

		var newDbBlock = CreateNewBlockTableRecord();

		// The cookie is disposed when the method returns, after the meshes are appended and the
		// ObjectId is read.
		using var cookie = newDbBlock.ToCookie();

		CreateDbMeshes(newDbBlock, mesh);

		objectId = newDbBlock.ObjectId;

		// The entry is added only after the meshes are created, so a throw while creating them
		// leaves the mesh uncached.
		_blocksWithDbMesh.Add(mesh, objectId);

		return objectId;
	}

	private IDbBlockTableRecord CreateNewBlockTableRecord()
	{
		// The count is read before the new entry is added. The first block is therefore named with
		// 0, the second with 1, and so on.
		int blockCount = _blocksWithDbMesh.Count;

		string blockName = string.Format(StaticGraphicBlockNameFormat, blockCount);

		var newBlockRecord = _blockTable
			.NewBlockTableEntry<IDbBlockTableRecord>()
			.CreateBlockTableRecord(blockName)
			.Append();

		return newBlockRecord;
	}

	private void CreateDbMeshes(IDbBlockTableRecord destinationBlock, Mesh mesh)
	{
		// A mesh at or under the limit yields a single piece, which is the original mesh itself.
		foreach (var splitMesh in _meshSplitter.Split(mesh))
		{
			var dbMesh = destinationBlock.NewEntry<IDbSubDMesh>()
				.CreateSubDMesh(ToCadPointList(splitMesh.Vertices), splitMesh.Faces)
				.Append();

			using var cookie = dbMesh.ToCookie();

			dbMesh.SetByBlockTraits();
		}
	}

	/// <summary>
	/// The same list object is refilled for each piece, so its contents stay valid only until the
	/// next call.
	/// </summary>
	private CadPoint3DList ToCadPointList(IReadOnlyList<Position3D> vertices)
	{
		_pointList.SetInnerList(vertices);
		return _pointList;
	}

	private sealed class MeshSplitter
	{
		private const int IndicesInFaceCount = 3;

		/// <summary>
		/// Faces is a flat list of vertex indices, three per face, so the limit is counted in
		/// indices rather than faces.
		/// </summary>
		private readonly int _maxIndicesCount;
		/// <summary>
		/// These buffers are reused for every extracted piece, which avoids reallocating them each
		/// time.
		/// </summary>
		private readonly List<Position3D> _vertices;
		private readonly List<int> _indices;
		private readonly Dictionary<int, int> _oldIndexToNewIndexMap;

		public MeshSplitter(int maxFacesCount)
		{
			_maxIndicesCount = maxFacesCount * IndicesInFaceCount;

			_vertices = new(_maxIndicesCount);
			_indices = new(_maxIndicesCount);
			_oldIndexToNewIndexMap = new(_maxIndicesCount);
		}

		public IEnumerable<Mesh> Split(Mesh originalMesh)
		{
			Guard.ThrowIf.Argument.IsNull(originalMesh, nameof(originalMesh));

			// Example with the default limit of 3072: a 900-index mesh is yielded unchanged.
			if (originalMesh.Faces.Count <= _maxIndicesCount)
			{
				yield return originalMesh;
				yield break;
			}

			int startIndex = 0;

			// With 7000 indices, the pieces cover [0,3072), [3072,6144) and [6144,7000). Because
			// the step is a multiple of three, every cut falls on a face boundary when the total
			// is a multiple of three.
			while (startIndex < originalMesh.Faces.Count)
			{
				int endIndex = Math.Min(
					startIndex + _maxIndicesCount,
					originalMesh.Faces.Count);

				yield return ExtractMesh(originalMesh, startIndex, endIndex);

				startIndex += _maxIndicesCount;
			}
		}

		private Mesh ExtractMesh(Mesh originalMesh, int startIndex, int endIndex)
		{
			// All three buffers are cleared first, so no vertices or mappings carry over from the
			// previous piece.
			_indices.Clear();
			_vertices.Clear();
			_oldIndexToNewIndexMap.Clear();

			for (int i = startIndex; i < endIndex; i++)
			{
				int oldVertexIndex = originalMesh.Faces[i];

				// A vertex shared by several faces in the piece is copied once. Later indices
				// reuse its new position, numbered from 0 in order of first use.
				if (!_oldIndexToNewIndexMap.TryGetValue(oldVertexIndex, out int newVertexIndex))
				{
					newVertexIndex = _vertices.Count;
					_oldIndexToNewIndexMap[oldVertexIndex] = newVertexIndex;
					_vertices.Add(originalMesh.Vertices[oldVertexIndex]);
				}

				_indices.Add(newVertexIndex);
			}

			return new Mesh(_vertices, _indices);
		}
	}
}
