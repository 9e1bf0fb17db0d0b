/*
 * Contract for a command that runs asynchronously and accepts a cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Eldeza.IfcImportTool.Xbim5;

public interface IIfcCommandProcessor
{
    Task ExecuteAsync(CancellationToken cancellationToken);
}
