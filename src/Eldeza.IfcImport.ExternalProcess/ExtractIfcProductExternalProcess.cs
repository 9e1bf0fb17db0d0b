/*
 * Requests the project's product data from the external tool with the ExtractProducts command and
 * returns the IfcProjectDataTransferObject the tool sends back. Tool failures that yield no
 * payload surface as a null result, while IfcOperationException from the tool's reported errors
 * propagates.
 */
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.Infrastructure.Model.Exceptions;
using Eldeza.IfcImport.Primitives;
using Guard;
using Prisarix.Common.Logging;

namespace Eldeza.IfcImport.ExternalProcess
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class ExtractIfcProductExternalProcess: ExtractIfcDataExternalProcess, IExtractIfcProductExternalProcess, IExtractIfcDataExternalProcess<IfcProjectDataTransferObject>
    {
        public ExtractIfcProductExternalProcess(string fileName, IConcurrentExceptionLogger exceptionLogger,
            IModalWindowService modalWindowService,
            IServerDataTransferThroughPipe serverDataTransferThroughPipe, ILogger logger): base(fileName, exceptionLogger, modalWindowService, serverDataTransferThroughPipe, logger)
        {
            ThrowIf.Argument.IsNull(fileName, nameof(fileName));
            ThrowIf.Argument.IsNull(exceptionLogger, nameof(exceptionLogger));
            ThrowIf.Argument.IsNull(modalWindowService, nameof(modalWindowService));
            ThrowIf.Argument.IsNull(serverDataTransferThroughPipe, nameof(serverDataTransferThroughPipe));
            ThrowIf.Argument.IsNull(logger, nameof(logger));
        }

        public async Task<IfcProjectDataTransferObject> GetData(CancellationToken token)
        {
            var data = await RunTaskAndReadData(GetCommandLineArguments(), token).ConfigureAwait(false);
            // A null payload casts to null, so a failed run reaches the caller as null rather than
            // as an exception. A payload of another type throws InvalidCastException.
            return (IfcProjectDataTransferObject)data;
        }

        protected override string CommandName => "ExtractProducts";
    }
}
