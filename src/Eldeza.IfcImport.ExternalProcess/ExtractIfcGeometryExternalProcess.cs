/*
 * Requests model geometry from the external tool with the ExtractModelGeometry command and
 * converts the returned DTO into a TransformedGraphicView. Failures signaled by a null payload
 * become TransformedGraphicView.Empty, while IfcOperationException and other exceptions still
 * propagate to the caller.
 */
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.Infrastructure.Model.Exceptions;
using Eldeza.IfcImport.Primitives;
using Eldeza.Mesh;
using Guard;
using Prisarix.Common.Logging;

namespace Eldeza.IfcImport.ExternalProcess
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class ExtractIfcGeometryExternalProcess: ExtractIfcDataExternalProcess, IExtractIfcGeometryExternalProcess, IExtractIfcDataExternalProcess<TransformedGraphicView>
    {
        public ExtractIfcGeometryExternalProcess(string fileName, IConcurrentExceptionLogger exceptionLogger,
            IModalWindowService modalWindowService, IServerDataTransferThroughPipe serverDataTransferThroughPipe, ILogger logger): base(fileName, exceptionLogger, modalWindowService, serverDataTransferThroughPipe, logger)
        {
            ThrowIf.Argument.IsNull(fileName, nameof(fileName));
            ThrowIf.Argument.IsNull(exceptionLogger, nameof(exceptionLogger));
            ThrowIf.Argument.IsNull(modalWindowService, nameof(modalWindowService));
            ThrowIf.Argument.IsNull(serverDataTransferThroughPipe, nameof(serverDataTransferThroughPipe));
            ThrowIf.Argument.IsNull(logger, nameof(logger));
        }

        public async Task<TransformedGraphicView> GetData(CancellationToken token)
        {
            var data = await RunTaskAndReadData(GetCommandLineArguments(), token).ConfigureAwait(false);
            // A null payload, or one of another type, falls through the as-cast and ?. to
            // TransformedGraphicView.Empty, so callers never receive null from this method.
            return (data as GraphicPrimitives.DTO.TransformedGraphicViewDataTransferObject)?.ToTransformedGraphicView() ?? TransformedGraphicView.Empty;
        }

        protected override string CommandName => "ExtractModelGeometry";
    }
}
