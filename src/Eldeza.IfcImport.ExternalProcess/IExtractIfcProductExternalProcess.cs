using Eldeza.IfcImport.Primitives;

namespace Eldeza.IfcImport.ExternalProcess
{
    /// <summary>
    /// Reads the objects, property sets, types and relations of an IFC file through the IFC helper
    /// process.
    /// </summary>
    public interface IExtractIfcProductExternalProcess: IExtractIfcDataExternalProcess<IfcProjectDataTransferObject>
    {
    }
}
