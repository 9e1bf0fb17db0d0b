using System.Threading;
using System.Threading.Tasks;

namespace Eldeza.IfcImport.ExternalProcess
{
    /// <summary>
    /// Reads one kind of data from an IFC file through the IFC helper process.
    /// </summary>
    public interface IExtractIfcDataExternalProcess<TData>
    {
        Task<TData> GetData(CancellationToken token);
    }
}
