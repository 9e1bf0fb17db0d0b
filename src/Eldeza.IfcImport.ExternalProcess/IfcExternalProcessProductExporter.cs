/*
 * Sends an IfcProjectDataTransferObject to the external tool with the SaveProducts command, so
 * that the tool writes the products to the IFC file named at construction. The returned task
 * yields true only when the tool reports Done with data.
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
    internal sealed class IfcExternalProcessProductExporter : ExtractIfcDataExternalProcess, IIfcExternalProcessProductExporter
    {
        protected override string CommandName => "SaveProducts";

        public IfcExternalProcessProductExporter(string fileName, IConcurrentExceptionLogger exceptionLogger,
            IModalWindowService modalWindowService,
            IServerDataTransferThroughPipe serverDataTransferThroughPipe, ILogger logger): base(fileName, exceptionLogger, modalWindowService, serverDataTransferThroughPipe, logger)
        {
            ThrowIf.Argument.IsNull(fileName, nameof(fileName));
            ThrowIf.Argument.IsNull(exceptionLogger, nameof(exceptionLogger));
            ThrowIf.Argument.IsNull(modalWindowService, nameof(modalWindowService));
            ThrowIf.Argument.IsNull(serverDataTransferThroughPipe, nameof(serverDataTransferThroughPipe));
            ThrowIf.Argument.IsNull(logger, nameof(logger));
        }

        /// <summary>
        /// A null DTO is rejected before any process starts. Otherwise the result is true only if
        /// the write succeeds, the tool replies with a Done result whose Data is not null, and the
        /// tool exits with code 0.
        /// </summary>
        public Task<bool> SaveProducts(IfcProjectDataTransferObject ifcProjectDto, CancellationToken token)
        {
            ThrowIf.Argument.IsNull(ifcProjectDto, nameof(ifcProjectDto));

            return RunTaskAndWriteData(GetCommandLineArguments(), ifcProjectDto, token);
        }
    }
}
