using System.Threading;
using System.Threading.Tasks;
using Eldeza.IfcImport.Primitives;

namespace Eldeza.IfcImport.ExternalProcess
{
    /// <summary>
    /// Writes products to an IFC file through the IFC helper process.
    /// </summary>
    public interface IIfcExternalProcessProductExporter
    {
        Task<bool> SaveProducts(IfcProjectDataTransferObject ifcProjectDto, CancellationToken token);
    }
}
