/*
 * Base class for commands that read an IFC file and send exactly one result over a named pipe.
 * ExecuteAsync checks the schema first; for an unsupported file it writes an Unsupported result
 * without calling ExtractData. Otherwise the subclass extracts the data synchronously, and the
 * returned object is wrapped with IfcImportResult.FromData.
 */
using System.Threading;
using System.Threading.Tasks;
using Eldeza.IfcImport.Primitives;

namespace Eldeza.IfcImportTool.Xbim5
{
    public abstract class IfcDataExtractorToPipe : IIfcCommandProcessor
    {
        protected readonly string IfcFileName;
        private readonly PipeName _pipeName;
        private readonly IClientDataTransferThroughPipe _dataTransferThroughPipe;

        protected abstract object ExtractData();

        protected IfcDataExtractorToPipe(
            string ifcFileName,
            PipeName pipeName,
            IClientDataTransferThroughPipe dataTransferThroughPipe)
        {
            Guard.ThrowIf.Argument.IsNull(pipeName, nameof(pipeName));
            Guard.ThrowIf.Argument.IsNull(dataTransferThroughPipe, nameof(dataTransferThroughPipe));

            IfcFileName = ifcFileName;
            _pipeName = pipeName;
            _dataTransferThroughPipe = dataTransferThroughPipe;
        }

        public Task ExecuteAsync(CancellationToken cancellationToken)
        {
            if (SchemaVersionChecker.IsUnsupported(IfcFileName))
            {
                return _dataTransferThroughPipe.WriteDataAsync(_pipeName, IfcImportResult.Unsupported(), cancellationToken);
            }
            // This runs before any Task exists, so an exception here is thrown straight to the
            // caller rather than being stored in a returned task.
            object result = ExtractData();
            return _dataTransferThroughPipe.WriteDataAsync(_pipeName, IfcImportResult.FromData(result), cancellationToken);
        }
    }
}
