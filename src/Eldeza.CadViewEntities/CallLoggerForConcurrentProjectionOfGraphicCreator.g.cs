#nullable enable
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Logging;

namespace Eldeza.CadViewEntities
{
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClass()]
    internal sealed partial class CallLoggerForConcurrentProjectionOfGraphicCreator : global::Eldeza.CadViewEntities.IConcurrentProjectionOfGraphicCreator
    {
        readonly global::Eldeza.CadViewEntities.IConcurrentProjectionOfGraphicCreator __item0;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        internal  CallLoggerForConcurrentProjectionOfGraphicCreator(global::Eldeza.CadViewEntities.IConcurrentProjectionOfGraphicCreator __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;

            this.__item0 = (__value);
        }

        public global::Prisarix.CadInterop.Objects.Primitives.ObjectId GetOrCreateBlockTableRecord(global::Eldeza.CadViewEntities.EntityController entityController, global::Prisarix.CadInterop.Objects.Primitives.ObjectId entityId, global::Prisarix.CadInterop.Objects.Primitives.CadPoint3D origin, global::Prisarix.CadInterop.Objects.Primitives.CadVector3D normal)
        {
            var @__interceptorMethodName__ = "Eldeza.CadViewEntities.ConcurrentProjectionOfGraphicCreator.GetOrCreateBlockTableRecord";
            var @__interceptorArgumentBuilder__ = new global::System.Text.StringBuilder();
            @__interceptorArgumentBuilder__.Append("Eldeza.CadViewEntities.EntityController entityController = RefLike type without ToString() method ");
            @__interceptorArgumentBuilder__.Append($"Prisarix.CadInterop.Objects.Primitives.ObjectId entityId = {entityId} ");
            @__interceptorArgumentBuilder__.Append($"Prisarix.CadInterop.Objects.Primitives.CadPoint3D origin = {origin} ");
            @__interceptorArgumentBuilder__.Append($"Prisarix.CadInterop.Objects.Primitives.CadVector3D normal = {normal} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", @__interceptorMethodName__, @__interceptorArgumentBuilder__.ToString());
    
            var @__interceptorStopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
           try
            {
                var @__interceptorReturnValue__ = __item0.GetOrCreateBlockTableRecord(entityController, entityId, origin, normal);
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

    }
}
#nullable restore
