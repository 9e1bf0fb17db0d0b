#nullable enable
using Eldeza.ModelsRepository.DataCache;
using Eldeza.Mesh;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities
{
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClass()]
    internal sealed partial class CallLoggerForLinearVolumeMeshProvider : global::Eldeza.CadViewEntities.ILinearVolumeMeshProvider
    {
        readonly global::Eldeza.CadViewEntities.ILinearVolumeMeshProvider __item0;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        internal  CallLoggerForLinearVolumeMeshProvider(global::Eldeza.CadViewEntities.ILinearVolumeMeshProvider __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;

            this.__item0 = (__value);
        }

        public (global::Eldeza.Mesh.Mesh Mesh, global::Prisarix.Common.ValueObjects.Common.BoundingBox3D ModelSpaceBoundingBox) GetMesh(in global::Eldeza.CadViewEntities.LinearVolumeMeshIdentifier identifier)
        {
            var @__interceptorMethodName__ = "Eldeza.CadViewEntities.LinearVolumeMeshProvider.GetMesh";
            var @__interceptorArgumentBuilder__ = new global::System.Text.StringBuilder();
            @__interceptorArgumentBuilder__.Append($"Eldeza.CadViewEntities.LinearVolumeMeshIdentifier identifier = {identifier} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", @__interceptorMethodName__, @__interceptorArgumentBuilder__.ToString());
    
            var @__interceptorStopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
           try
            {
                var @__interceptorReturnValue__ = __item0.GetMesh(identifier);
                @__interceptorStopwatch__.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", @__interceptorMethodName__, @__interceptorReturnValue__, @__interceptorStopwatch__.ElapsedMilliseconds);
                return @__interceptorReturnValue__;
            }
            catch (global::System.Exception @__interceptorException__)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", @__interceptorMethodName__, @__interceptorException__);
                throw;
            }
        }

        (global::Eldeza.Mesh.Mesh Mesh, global::Prisarix.Common.ValueObjects.Common.BoundingBox3D ModelSpaceBoundingBox) global::Eldeza.CadViewEntities.ILinearVolumeMeshProvider.GetMesh(in global::Eldeza.CadViewEntities.LinearVolumeMeshIdentifier identifier)
        {
            return GetMesh(identifier);
        }

    }
}
#nullable restore
