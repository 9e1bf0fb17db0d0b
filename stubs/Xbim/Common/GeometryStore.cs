// Stand-in for Xbim.Common.Geometry (Xbim toolkit, not served): the shape store the geometry
// context fills and the IFC helper (Eldeza.IfcImportTool.Xbim5) reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Xbim.Common.Geometry
{
    public enum XbimGeometryRepresentationType
    {
        OpeningsAndAdditionsExcluded,
        OpeningsAndAdditionsIncluded,
        OpeningsAndAdditionsOnly
    }

    /// <summary>One placed use of a triangulated shape by a product.</summary>
    public sealed class XbimShapeInstance
    {
        public int InstanceLabel { get; init; }

        public int IfcProductLabel { get; init; }

        /// <summary>Label of the surface style of the shape, 0 when it has none.</summary>
        public int StyleLabel { get; init; }

        public int ShapeGeometryLabel { get; init; }

        public XbimGeometryRepresentationType RepresentationType { get; init; }

        /// <summary>Shape coordinates to world coordinates.</summary>
        public XbimMatrix3D Transformation { get; init; }

        /// <summary>World-space bounds of the placed shape.</summary>
        public XbimRect3D BoundingBox { get; init; }
    }

    /// <summary>A triangulated shape, serialised as ShapeData (see XbimShapeTriangulation).</summary>
    public sealed class XbimShapeGeometry
    {
        public int ShapeLabel { get; init; }

        public byte[] ShapeData { get; init; } = Array.Empty<byte>();
    }

    /// <summary>
    /// Holds only vertex indices in this stub, whereas the toolkit's face triangulation also
    /// carries the face normals.
    /// </summary>
    public sealed class XbimFaceTriangulation
    {
        public XbimFaceTriangulation(IReadOnlyList<int> indices)
        {
            Indices = indices;
        }

        /// <summary>Vertex indices, three per triangle.</summary>
        public IReadOnlyList<int> Indices { get; }
    }

    /// <summary>Vertices and triangle faces of one shape.</summary>
    public sealed class XbimShapeTriangulation
    {
        public XbimShapeTriangulation(IReadOnlyList<XbimPoint3D> vertices, IReadOnlyList<XbimFaceTriangulation> faces)
        {
            Vertices = vertices;
            Faces = faces;
        }

        public IReadOnlyList<XbimPoint3D> Vertices { get; }

        public IReadOnlyList<XbimFaceTriangulation> Faces { get; }

        /// <summary>Layout: vertex count, x y z doubles, face count, per face index count and indices.</summary>
        public byte[] ToBytes()
        {
            // This layout has no normals, so it differs from the toolkit's serialised
            // triangulation; these bytes round-trip only through this stub's
            // ReadShapeTriangulation.
            using var stream = new MemoryStream();
            using (var writer = new BinaryWriter(stream))
            {
                writer.Write(Vertices.Count);
                foreach (XbimPoint3D vertex in Vertices)
                {
                    writer.Write(vertex.X);
                    writer.Write(vertex.Y);
                    writer.Write(vertex.Z);
                }
                writer.Write(Faces.Count);
                foreach (XbimFaceTriangulation face in Faces)
                {
                    writer.Write(face.Indices.Count);
                    foreach (int index in face.Indices)
                    {
                        writer.Write(index);
                    }
                }
            }
            return stream.ToArray();
        }
    }

    public static class BinaryReaderExtensions
    {
        /// <summary>Reads a triangulation written by XbimShapeTriangulation.ToBytes.</summary>
        public static XbimShapeTriangulation ReadShapeTriangulation(this BinaryReader reader)
        {
            int vertexCount = reader.ReadInt32();
            var vertices = new List<XbimPoint3D>(vertexCount);
            for (var i = 0; i < vertexCount; i++)
            {
                vertices.Add(new XbimPoint3D(reader.ReadDouble(), reader.ReadDouble(), reader.ReadDouble()));
            }
            int faceCount = reader.ReadInt32();
            var faces = new List<XbimFaceTriangulation>(faceCount);
            for (var i = 0; i < faceCount; i++)
            {
                int indexCount = reader.ReadInt32();
                var indices = new int[indexCount];
                for (var j = 0; j < indexCount; j++)
                {
                    indices[j] = reader.ReadInt32();
                }
                faces.Add(new XbimFaceTriangulation(indices));
            }
            return new XbimShapeTriangulation(vertices, faces);
        }
    }

    /// <summary>A view on a model's shapes.</summary>
    public interface IGeometryStore : IDisposable
    {
        IGeometryStoreReader BeginRead();
    }

    public interface IGeometryStoreReader : IDisposable
    {
        IEnumerable<XbimShapeInstance> ShapeInstances { get; }

        IEnumerable<XbimShapeInstance> ShapeInstancesOfEntity(IPersistEntity entity);

        XbimShapeGeometry ShapeGeometry(int shapeGeometryLabel);
    }

    /// <summary>The shapes of one model, kept in memory; filled by the geometry context.</summary>
    public sealed class InMemoryGeometryData
    {
        private readonly List<XbimShapeInstance> _instances = new();
        private readonly Dictionary<int, XbimShapeGeometry> _geometries = new();

        public IReadOnlyList<XbimShapeInstance> Instances => _instances;

        public void Add(XbimShapeInstance instance, XbimShapeGeometry geometry)
        {
            _instances.Add(instance);
            _geometries[geometry.ShapeLabel] = geometry;
        }

        public XbimShapeGeometry Geometry(int shapeGeometryLabel) => _geometries[shapeGeometryLabel];

        public IGeometryStore OpenView() => new View(this);

        private sealed class View : IGeometryStore
        {
            private readonly InMemoryGeometryData _data;
            private bool _closed;

            public View(InMemoryGeometryData data)
            {
                _data = data;
            }

            public IGeometryStoreReader BeginRead()
            {
                ObjectDisposedException.ThrowIf(_closed, this);
                return new Reader(_data);
            }

            public void Dispose() => _closed = true;
        }

        private sealed class Reader : IGeometryStoreReader
        {
            private readonly InMemoryGeometryData _data;
            private bool _closed;

            public Reader(InMemoryGeometryData data)
            {
                _data = data;
            }

            public IEnumerable<XbimShapeInstance> ShapeInstances
            {
                get
                {
                    ObjectDisposedException.ThrowIf(_closed, this);
                    return _data.Instances;
                }
            }

            public IEnumerable<XbimShapeInstance> ShapeInstancesOfEntity(IPersistEntity entity)
                => ShapeInstances.Where(instance => instance.IfcProductLabel == entity.EntityLabel);

            public XbimShapeGeometry ShapeGeometry(int shapeGeometryLabel)
            {
                ObjectDisposedException.ThrowIf(_closed, this);
                return _data.Geometry(shapeGeometryLabel);
            }

            public void Dispose() => _closed = true;
        }
    }
}
