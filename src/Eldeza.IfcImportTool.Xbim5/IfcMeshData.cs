/*
 * Holds one triangulated xbim mesh together with the transformation that places it and an optional
 * surface rendering style. The mesh is required, while the style may be absent. The first
 * constructor always leaves RenderStyle null, and IfcPrimitivesConverter.ConvertColor then falls
 * back to its map colour.
 */
using Eldeza.GraphicPrimitives.DTO;
using Xbim.Ifc4.Interfaces;
using Xbim.ModelGeometry.Scene;

namespace Eldeza.IfcImportTool.Xbim5;

internal sealed class IfcMeshData
{
    public IfcMeshData(XbimMeshGeometry3D mesh, TransformationDataTransferObject transformationMatrix)
    {
        Guard.ThrowIf.Argument.IsNull(mesh, nameof(mesh));

        Mesh = mesh;
        TransformationMatrix = transformationMatrix;
    }

    public IfcMeshData(XbimMeshGeometry3D mesh, IIfcSurfaceStyleRendering renderStyle, TransformationDataTransferObject transformationMatrix)
    {
        Guard.ThrowIf.Argument.IsNull(mesh, nameof(mesh));

        Mesh = mesh;
        RenderStyle = renderStyle;
        TransformationMatrix = transformationMatrix;
    }

    #region Properties

    public XbimMeshGeometry3D Mesh { get; }

    public IIfcSurfaceStyleRendering? RenderStyle { get; }

    public TransformationDataTransferObject TransformationMatrix { get; }

    #endregion
}
