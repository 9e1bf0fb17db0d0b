// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host service that turns entities into meshes.
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Database;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Services
{
    /// <summary>
    /// Turns entities into meshes in their colour and transparency. Of the stand-in's entities only a sub-d mesh has
    /// faces, so it alone gives a mesh (its own vertices and faces, which need no faceting); a block reference gives the
    /// meshes of its block's entities, placed by the reference's transform.
    /// </summary>
    public sealed class EntityToMeshConverter
    {
        /// <summary>
        /// The entity's mesh; false for an entity without faces.
        /// </summary>
        public bool TryConvert(ICadDbEntity entity, IFaceterSettings faceterSettings, [NotNullWhen(true)] out Mesh? mesh)
        {
            ArgumentNullException.ThrowIfNull(entity);
            ArgumentNullException.ThrowIfNull(faceterSettings);
            mesh = entity is IDbSubDMesh subDMesh
                ? new Mesh(subDMesh.Vertices.ToArray(), subDMesh.Faces.ToArray()) { Color = entity.Color(), Transparency = entity.Transparency() }
                : null;
            return mesh is not null;
        }

        /// <summary>
        /// The meshes of the entities of the reference's block (nested references included), placed by the transform.
        /// </summary>
        public IEnumerable<Mesh> Convert(IDbBlockReference blockReference, IFaceterSettings faceterSettings)
        {
            ArgumentNullException.ThrowIfNull(blockReference);
            ArgumentNullException.ThrowIfNull(faceterSettings);
            var database = ((CadDbObject)blockReference).Database;
            var meshes = new List<Mesh>();
            foreach (var id in database.Get<DbBlockTableRecord>(blockReference.BlockTableRecord).NewIterator())
            {
                var entity = database.Get<CadDbEntity>(id);
                if (entity is IDbBlockReference nested)
                {
                    meshes.AddRange(Convert(nested, faceterSettings));
                }
                else if (TryConvert(entity, faceterSettings, out var mesh))
                {
                    meshes.Add(mesh);
                }
            }

            var transform = blockReference.BlockTransform;
            return meshes.Select(mesh => mesh with { Vertices = mesh.Vertices.Select(vertex => Place(transform, vertex)).ToArray() }).ToList();
        }

        private static CadPoint3D Place(CadMatrix3D transform, CadPoint3D point) => new(
            transform.Origin.X + point.X * transform.XAxis.X + point.Y * transform.YAxis.X + point.Z * transform.ZAxis.X,
            transform.Origin.Y + point.X * transform.XAxis.Y + point.Y * transform.YAxis.Y + point.Z * transform.ZAxis.Y,
            transform.Origin.Z + point.X * transform.XAxis.Z + point.Y * transform.YAxis.Z + point.Z * transform.ZAxis.Z);
    }
}
