using Eldeza.Mesh;

namespace Eldeza.IfcImport.ExternalProcess
{
    /// <summary>
    /// Reads the placed, coloured meshes of an IFC file through the IFC helper process.
    /// </summary>
    public interface IExtractIfcGeometryExternalProcess: IExtractIfcDataExternalProcess<TransformedGraphicView>
    {
    }
}
