/*
 * Collects vertices and triangle faces in insertion order and turns them into a shape through the
 * subclass's CreateShape. Build creates the shape on the first call and returns that same instance
 * afterwards.
 */
using System.Collections.Generic;

namespace Eldeza.IfcImportTool.Xbim5.Export.MeshBuilders
{
    internal abstract class IfcMeshBuilder<TShape> : IIfcMeshBuilder
        where TShape : class
    {
        private readonly List<MeshPoint> _vertices = new();
        private readonly List<MeshFace> _faces = new();

        private TShape? _shape;

        public int VerticesCount => _vertices.Count;

        protected IReadOnlyList<MeshPoint> Vertices => _vertices;
        protected IReadOnlyList<MeshFace> Faces => _faces;

        public void AddVertex(in MeshPoint point)
        {
            _vertices.Add(point);
        }

        public void AddFace(in MeshFace face)
        {
            _faces.Add(face);
        }

        public TShape Build()
        {
            // Vertices or faces added after the first Build do not appear in the returned shape.
            return _shape ??= CreateShape();
        }

        protected abstract TShape CreateShape();
    }
}
