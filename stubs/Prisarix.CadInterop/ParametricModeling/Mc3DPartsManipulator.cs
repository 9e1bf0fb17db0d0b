// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's 3D parts service.
using System;
using System.Collections.Generic;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.ParametricModeling
{
    /// <summary>
    /// The host's parametric parts. The stand-in holds no parametric model, so a part's draw
    /// puts no geometry into the draw context.
    /// </summary>
    public sealed class Mc3DPartsManipulator
    {
        public void WorldDraw(IGiWorldDraw worldDraw, Guid partId)
        {
            ArgumentNullException.ThrowIfNull(worldDraw);
        }

        /// <summary>The first part a block holds; the stand-in holds no parts, so none (an empty id).</summary>
        public Guid GetFirstMcPartIdInBlockTableRecord(ObjectId blockTableRecordId) => Guid.Empty;

        /// <summary>The extents of a part's geometry; the stand-in's parts have no geometry, so a point at the origin.</summary>
        public DbExtents GetGeomExtents(Guid partId) => DbExtents.Zero;

        /// <summary>The entity that holds the part; the stand-in holds no parts.</summary>
        public ObjectId GetPartEntityId(Guid partId) => ObjectId.Null;

        /// <summary>The part's meshes; the stand-in holds no parametric model, so there are none.</summary>
        public bool TryConvertToMeshes(Guid partId, out IReadOnlyList<Mesh> meshes)
        {
            meshes = Array.Empty<Mesh>();
            return false;
        }
            /// <summary>
        /// Restores a part from the bytes the host saved it as; the stand-in has no parametric modeller to read
        /// them, so no part is restored.
        /// </summary>
        public bool Restore3DPartFromBytes(byte[] bytes, ref ObjectId blockTableRecordId, ref ParametricModelingImportResult importResult)
        {
            ArgumentNullException.ThrowIfNull(bytes);
            return false;
        }

        /// <summary>A restored part's variable; the stand-in holds no parts.</summary>
        public bool TryGetVariable(ObjectId blockTableRecordId, Guid variableId, ref Variable variable) => false;

        /// <summary>Sets a restored part's variable; the stand-in holds no parts.</summary>
        public bool TrySetVariableExpression(ObjectId blockTableRecordId, Guid variableId, string expression)
        {
            ArgumentNullException.ThrowIfNull(expression);
            return false;
        }

        /// <summary>Rebuilds a part after its variables changed; the stand-in holds no parts to rebuild.</summary>
        public void RebuildContent(Guid partId)
        {
        }

        /// <summary>A part's surface area (drawing units); the stand-in holds no parts.</summary>
        public bool TryGetSurfaceArea(Guid partId, out double surfaceArea)
        {
            surfaceArea = 0;
            return false;
        }

        /// <summary>
        /// Saves the part the object holds to bytes, with its colour, transparency, name and variables; false for an object
        /// that holds no part. The stand-in holds no parts, so no object holds one and nothing is saved.
        /// </summary>
        public bool Save3DPartToBytes(ObjectId objectId, ref byte[] bytes, ref Color color, ref Transparency transparency,
            ref ParametricModelingImportResult importResult) => false;

        /// <summary>A part's planar sketch; the stand-in holds no parts.</summary>
        public bool TryGetPlanarSketch(Guid planarSketchId, ref PlanarSketch planarSketch) => false;
    }
}
