// Stand-in for the VTK decimation wrapper's (VtkCLI) mesh decimation: it collapses edges, merging a
// vertex into a neighbouring one, while the relative change of the area around the vertex, added up
// over the merges, stays within the given bound.
using System;
using System.Collections.Generic;
using System.Linq;
using Guard;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace VtkCLI.Decimation;

/// <summary>
/// Decimates triangle meshes by half-edge collapses. A vertex is merged into a neighbour, so the kept
/// vertices do not move and the decimated mesh stays within the original bounds.
/// </summary>
public sealed class MeshDecimation
{
	/// <summary>
	/// How the area errors of two merged regions add up.
	/// </summary>
	public enum AreaErrorAccumulation
	{
		/// <summary>
		/// The merged region keeps the larger error of its two parts, plus the error of the merge.
		/// </summary>
		MaxArea,
	}

	private const int VerticesInTriangle = 3;
	private readonly double _targetReduction;
	private readonly double _maxRelativeAreaError;
	private readonly AreaErrorAccumulation _accumulation;

	/// <summary>
	/// Initializes a new instance of the <see cref="MeshDecimation"/> class.
	/// </summary>
	/// <param name="targetReduction">The fraction of triangles to remove at most, from [0, 1].</param>
	/// <param name="maxRelativeAreaError">The largest accumulated relative area change of a region,
	/// from [0, 1].</param>
	/// <param name="accumulation">How the area errors of merged regions add up.</param>
	/// <exception cref="ArgumentOutOfRangeException">A fraction is outside of [0, 1].</exception>
	public MeshDecimation(double targetReduction, double maxRelativeAreaError, AreaErrorAccumulation accumulation)
	{
		ThrowIf.Argument.OutOfRange(targetReduction, 0d, 1d, nameof(targetReduction));
		ThrowIf.Argument.OutOfRange(maxRelativeAreaError, 0d, 1d, nameof(maxRelativeAreaError));

		_targetReduction = targetReduction;
		_maxRelativeAreaError = maxRelativeAreaError;
		_accumulation = accumulation;
	}

	/// <summary>
	/// Decimates a mesh. Triangles that name one vertex twice are dropped, and so are the vertices
	/// that no kept triangle uses.
	/// </summary>
	/// <param name="mesh">A mesh to decimate.</param>
	/// <returns>The decimation result.</returns>
	/// <exception cref="ArgumentNullException">mesh is null.</exception>
	public DecimationResult Decimate(Primitives.Mesh mesh)
	{
		ThrowIf.Argument.IsNull(mesh, nameof(mesh));

		double[][] points = mesh.Vertices.Select(ToPoint).ToArray();
		var triangles = new List<int[]>();

		for (int i = 0; i + VerticesInTriangle <= mesh.Indices.Count; i += VerticesInTriangle)
		{
			int[] triangle = { mesh.Indices[i], mesh.Indices[i + 1], mesh.Indices[i + 2] };

			if (triangle.Distinct().Count() == VerticesInTriangle)
				triangles.Add(triangle);
		}

		HashSet<int>[] vertexTriangles = points.Select(_ => new HashSet<int>()).ToArray();
		for (int t = 0; t < triangles.Count; t++)
		{
			foreach (int vertex in triangles[t])
				vertexTriangles[vertex].Add(t);
		}

		var errors = new double[points.Length];
		var removed = new bool[triangles.Count];
		int remaining = triangles.Count;
		int target = triangles.Count - (int)(_targetReduction * triangles.Count);
		bool collapsed = true;

		while (collapsed && remaining > target)
		{
			collapsed = false;

			for (int u = 0; u < points.Length && remaining > target; u++)
			{
				if (!TryFindCollapse(u, points, triangles, vertexTriangles, errors, out int v, out double error))
					continue;

				remaining -= Collapse(u, v, triangles, vertexTriangles, removed);
				errors[v] = error;
				collapsed = true;
			}
		}

		return new DecimationResult(BuildMesh(mesh.Vertices, triangles, removed));
	}

	/// <summary>
	/// Finds the neighbour that <paramref name="u"/> merges into with the smallest error within the
	/// bound, keeping the surface's topology and the facing of every triangle.
	/// </summary>
	private bool TryFindCollapse(
		int u,
		double[][] points,
		List<int[]> triangles,
		HashSet<int>[] vertexTriangles,
		double[] errors,
		out int bestNeighbour,
		out double bestError)
	{
		bestNeighbour = -1;
		bestError = double.PositiveInfinity;
		double areaBefore = vertexTriangles[u].Sum(t => Area(Normal(points, triangles[t])));

		if (areaBefore <= 0d)
			return false;

		foreach (int v in Neighbours(u, triangles, vertexTriangles))
		{
			int sharedTriangles = vertexTriangles[u].Count(t => triangles[t].Contains(v));
			int sharedNeighbours = Neighbours(u, triangles, vertexTriangles)
				.Intersect(Neighbours(v, triangles, vertexTriangles))
				.Count();

			// More shared neighbours than shared triangles would pinch the surface at the merge.
			if (sharedNeighbours != sharedTriangles)
				continue;

			double areaAfter = 0d;
			bool flips = false;

			foreach (int t in vertexTriangles[u].Where(t => !triangles[t].Contains(v)))
			{
				double[] before = Normal(points, triangles[t]);
				double[] after = Normal(points, triangles[t].Select(w => w == u ? v : w).ToArray());

				flips |= Dot(before, after) <= 0d;
				areaAfter += Area(after);
			}

			double error = Accumulate(errors[u], errors[v]) + Math.Abs(areaAfter - areaBefore) / areaBefore;

			if (!flips && error <= _maxRelativeAreaError && error < bestError)
			{
				bestNeighbour = v;
				bestError = error;
			}
		}

		return bestNeighbour >= 0;
	}

	private double Accumulate(double uError, double vError) => _accumulation switch
	{
		AreaErrorAccumulation.MaxArea => Math.Max(uError, vError),
		_ => throw new ArgumentOutOfRangeException(nameof(_accumulation), _accumulation, null),
	};

	/// <summary>
	/// Merges <paramref name="u"/> into <paramref name="v"/>: the triangles on their edge go, the
	/// others of <paramref name="u"/> take <paramref name="v"/> in its place.
	/// </summary>
	/// <returns>The number of triangles removed.</returns>
	private static int Collapse(int u, int v, List<int[]> triangles, HashSet<int>[] vertexTriangles, bool[] removed)
	{
		int removedCount = 0;

		foreach (int t in vertexTriangles[u].ToArray())
		{
			int[] triangle = triangles[t];

			if (triangle.Contains(v))
			{
				removed[t] = true;
				removedCount++;

				foreach (int vertex in triangle)
					vertexTriangles[vertex].Remove(t);
			}
			else
			{
				triangle[Array.IndexOf(triangle, u)] = v;
				vertexTriangles[v].Add(t);
			}
		}

		vertexTriangles[u].Clear();

		return removedCount;
	}

	private static Primitives.Mesh BuildMesh(IReadOnlyList<Position3D> vertices, List<int[]> triangles, bool[] removed)
	{
		int[][] kept = triangles.Where((_, t) => !removed[t]).ToArray();
		int[] usedVertices = kept.SelectMany(triangle => triangle).Distinct().Order().ToArray();
		Dictionary<int, int> newIndices = usedVertices.Select((vertex, i) => (vertex, i)).ToDictionary(p => p.vertex, p => p.i);

		return new Primitives.Mesh(
			usedVertices.Select(vertex => vertices[vertex]).ToArray(),
			kept.SelectMany(triangle => triangle).Select(vertex => newIndices[vertex]).ToArray());
	}

	private static IEnumerable<int> Neighbours(int vertex, List<int[]> triangles, HashSet<int>[] vertexTriangles) =>
		vertexTriangles[vertex].SelectMany(t => triangles[t]).Where(w => w != vertex).Distinct();

	private static double[] ToPoint(Position3D position) => new[]
	{
		ValueObjectsAccess.Meter.ValueInMeter(position.X),
		ValueObjectsAccess.Meter.ValueInMeter(position.Y),
		ValueObjectsAccess.Meter.ValueInMeter(position.Z),
	};

	/// <summary>
	/// The triangle's normal, as long as twice its area.
	/// </summary>
	private static double[] Normal(double[][] points, int[] triangle)
	{
		double[] a = points[triangle[0]], b = points[triangle[1]], c = points[triangle[2]];
		double[] ab = { b[0] - a[0], b[1] - a[1], b[2] - a[2] };
		double[] ac = { c[0] - a[0], c[1] - a[1], c[2] - a[2] };

		return new[]
		{
			ab[1] * ac[2] - ab[2] * ac[1],
			ab[2] * ac[0] - ab[0] * ac[2],
			ab[0] * ac[1] - ab[1] * ac[0],
		};
	}

	private static double Area(double[] normal) => Math.Sqrt(Dot(normal, normal)) / 2d;

	private static double Dot(double[] left, double[] right) =>
		left[0] * right[0] + left[1] * right[1] + left[2] * right[2];
}
