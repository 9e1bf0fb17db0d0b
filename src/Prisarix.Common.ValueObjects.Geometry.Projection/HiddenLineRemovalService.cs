using System.Collections.Generic;
using System.Numerics;

namespace Prisarix.Common.ValueObjects.Geometry.Projection;

/// <summary>
/// Projects a scene of triangle meshes along a view direction and keeps the visible parts of the
/// meshes' edges. An edge is drawn where the surface breaks: on a mesh's border and between two
/// triangles that do not lie in one plane; the edges inside a flat face are not. A part of an edge is
/// hidden where a triangle covers it nearer to the viewer; an edge seen end-on draws nothing. The view
/// direction points from the scene towards the viewer.
/// </summary>
public sealed class HiddenLineRemovalService
{
    private const double Epsilon = 1e-6;

    public ProjectionResult Project(Scene scene, ref Vector3 viewDirection, CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(scene);

        var view = new View(viewDirection);
        var triangles = new List<Triangle>();
        var edges = new List<Edge>();
        foreach (Mesh mesh in scene.Meshes)
        {
            CollectMesh(mesh, view, triangles, edges);
        }

        var visibleSegments = new List<Segment>();
        foreach (Edge edge in edges)
        {
            cancellationToken.ThrowIfCancellationRequested();
            AddVisibleParts(edge, triangles, view, visibleSegments);
        }

        return new ProjectionResult(visibleSegments);
    }

    private static void CollectMesh(Mesh mesh, View view, List<Triangle> triangles, List<Edge> edges)
    {
        var normalsByEdge = new Dictionary<(int, int), List<Vector3>>();
        for (var i = 0; i + 2 < mesh.Indices.Count; i += 3)
        {
            Vector3 a = mesh.Vertices[mesh.Indices[i]];
            Vector3 b = mesh.Vertices[mesh.Indices[i + 1]];
            Vector3 c = mesh.Vertices[mesh.Indices[i + 2]];
            Vector3 normal = Vector3.Cross(b - a, c - a);
            if (normal.Length() <= Epsilon)
            {
                continue;
            }

            triangles.Add(new Triangle(view.Project(a), view.Project(b), view.Project(c)));
            normal = Vector3.Normalize(normal);
            AddNormal(normalsByEdge, mesh.Indices[i], mesh.Indices[i + 1], normal);
            AddNormal(normalsByEdge, mesh.Indices[i + 1], mesh.Indices[i + 2], normal);
            AddNormal(normalsByEdge, mesh.Indices[i + 2], mesh.Indices[i], normal);
        }

        foreach (var ((first, second), normals) in normalsByEdge)
        {
            bool flat = normals.Count == 2 && Math.Abs(Vector3.Dot(normals[0], normals[1])) >= 1 - Epsilon;
            if (!flat)
            {
                edges.Add(new Edge(mesh.Vertices[first], mesh.Vertices[second], mesh.Id));
            }
        }
    }

    private static void AddNormal(Dictionary<(int, int), List<Vector3>> normalsByEdge, int first, int second, Vector3 normal)
    {
        var key = first < second ? (first, second) : (second, first);
        if (!normalsByEdge.TryGetValue(key, out var normals))
        {
            normals = new List<Vector3>(2);
            normalsByEdge.Add(key, normals);
        }

        normals.Add(normal);
    }

    /// <summary>
    /// Cuts the edge where the outlines of the triangles cross it and keeps each piece whose middle
    /// no triangle covers from nearer; neighbouring visible pieces join into one segment.
    /// </summary>
    private static void AddVisibleParts(Edge edge, List<Triangle> triangles, View view, List<Segment> visibleSegments)
    {
        ViewPoint start = view.Project(edge.Start);
        ViewPoint end = view.Project(edge.End);
        if (Math.Abs(end.X - start.X) + Math.Abs(end.Y - start.Y) <= Epsilon)
        {
            return;
        }

        var cuts = new List<double> { 0, 1 };
        foreach (Triangle triangle in triangles)
        {
            triangle.AddCrossings(start, end, cuts);
        }

        cuts.Sort();
        double? visibleFrom = null;
        for (var i = 0; i + 1 < cuts.Count; i++)
        {
            if (cuts[i + 1] - cuts[i] <= Epsilon)
            {
                continue;
            }

            ViewPoint middle = ViewPoint.Lerp(start, end, (cuts[i] + cuts[i + 1]) / 2);
            bool hidden = triangles.Exists(triangle => triangle.Covers(middle));
            if (!hidden)
            {
                visibleFrom ??= cuts[i];
                continue;
            }

            AddSegment(edge, visibleFrom, cuts[i], visibleSegments);
            visibleFrom = null;
        }

        AddSegment(edge, visibleFrom, 1, visibleSegments);
    }

    private static void AddSegment(Edge edge, double? from, double to, List<Segment> visibleSegments)
    {
        if (from is { } start && to - start > Epsilon)
        {
            visibleSegments.Add(new Segment(
                Vector3.Lerp(edge.Start, edge.End, (float)start),
                Vector3.Lerp(edge.Start, edge.End, (float)to),
                edge.MeshId));
        }
    }

    private readonly record struct Edge(Vector3 Start, Vector3 End, int MeshId);

    /// <summary>
    /// A point in view coordinates: X and Y across the view, Depth towards the viewer.
    /// </summary>
    private readonly record struct ViewPoint(double X, double Y, double Depth)
    {
        public static ViewPoint Lerp(ViewPoint a, ViewPoint b, double t) =>
            new(a.X + (b.X - a.X) * t, a.Y + (b.Y - a.Y) * t, a.Depth + (b.Depth - a.Depth) * t);
    }

    private readonly struct View
    {
        private readonly Vector3 _u;
        private readonly Vector3 _v;
        private readonly Vector3 _towardsViewer;

        public View(Vector3 viewDirection)
        {
            _towardsViewer = Vector3.Normalize(viewDirection);
            Vector3 helper = Math.Abs(_towardsViewer.X) < 0.9f ? Vector3.UnitX : Vector3.UnitY;
            _u = Vector3.Normalize(Vector3.Cross(helper, _towardsViewer));
            _v = Vector3.Cross(_towardsViewer, _u);
        }

        public ViewPoint Project(Vector3 point) =>
            new(Vector3.Dot(point, _u), Vector3.Dot(point, _v), Vector3.Dot(point, _towardsViewer));
    }

    private readonly struct Triangle
    {
        private readonly ViewPoint _a;
        private readonly ViewPoint _b;
        private readonly ViewPoint _c;
        private readonly double _area;

        public Triangle(ViewPoint a, ViewPoint b, ViewPoint c)
        {
            _a = a;
            _b = b;
            _c = c;
            _area = Cross(a, b, c);
        }

        /// <summary>
        /// The parameters along start-end where it crosses this triangle's outline in the view.
        /// </summary>
        public void AddCrossings(ViewPoint start, ViewPoint end, List<double> cuts)
        {
            AddCrossing(start, end, _a, _b, cuts);
            AddCrossing(start, end, _b, _c, cuts);
            AddCrossing(start, end, _c, _a, cuts);
        }

        /// <summary>
        /// True when the point lies inside this triangle in the view (its outline included) and the
        /// triangle is nearer to the viewer there. A triangle seen edge-on covers nothing.
        /// </summary>
        public bool Covers(ViewPoint point)
        {
            if (Math.Abs(_area) <= Epsilon)
            {
                return false;
            }

            double wa = Cross(_b, _c, point) / _area;
            double wb = Cross(_c, _a, point) / _area;
            double wc = 1 - wa - wb;
            if (wa < -Epsilon || wb < -Epsilon || wc < -Epsilon)
            {
                return false;
            }

            double depth = wa * _a.Depth + wb * _b.Depth + wc * _c.Depth;
            return depth > point.Depth + Epsilon;
        }

        private static void AddCrossing(ViewPoint p, ViewPoint q, ViewPoint r, ViewPoint s, List<double> cuts)
        {
            double dx = q.X - p.X, dy = q.Y - p.Y, ex = s.X - r.X, ey = s.Y - r.Y;
            double denominator = dx * ey - dy * ex;
            if (Math.Abs(denominator) <= Epsilon * Epsilon)
            {
                return;
            }

            double t = ((r.X - p.X) * ey - (r.Y - p.Y) * ex) / denominator;
            double u = ((r.X - p.X) * dy - (r.Y - p.Y) * dx) / denominator;
            if (t > 0 && t < 1 && u >= 0 && u <= 1)
            {
                cuts.Add(t);
            }
        }

        private static double Cross(ViewPoint a, ViewPoint b, ViewPoint c) =>
            (b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X);
    }
}
