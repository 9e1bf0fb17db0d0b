#nullable enable
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities
{
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClass()]
    public sealed partial class CallLoggerForConcurrentSpaceRigidViewEntity2DViewOsnapManager : global::System.IDisposable, global::Eldeza.CadViewEntities.IConcurrentSpaceRigidViewEntity2DViewOsnapManager, global::Eldeza.CadViewEntities.IConcurrentSpaceRigidViewEntity2DViewOsnapProvider
    {
        readonly global::Eldeza.CadViewEntities.IConcurrentSpaceRigidViewEntity2DViewOsnapManager __item0;
        readonly global::Eldeza.CadViewEntities.IConcurrentSpaceRigidViewEntity2DViewOsnapProvider __item1;
        readonly global::System.IDisposable __item2;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        internal  CallLoggerForConcurrentSpaceRigidViewEntity2DViewOsnapManager(object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;

            this.__item0 = (global::Eldeza.CadViewEntities.IConcurrentSpaceRigidViewEntity2DViewOsnapManager)(__value);
            this.__item1 = (global::Eldeza.CadViewEntities.IConcurrentSpaceRigidViewEntity2DViewOsnapProvider)(__value);
            this.__item2 = (global::System.IDisposable)(__value);
        }

        void global::Eldeza.CadViewEntities.IConcurrentSpaceRigidViewEntity2DViewOsnapManager.AddOsnapPoint(global::Prisarix.CadInterop.Objects.Primitives.ObjectId id, global::Prisarix.CadInterop.Objects.Primitives.OsnapMode osnapMode, in global::Prisarix.Common.ValueObjects.Common.Position3D original, in global::Prisarix.Common.ValueObjects.Common.Position3D projected)
        {
            AddOsnapPoint(id, osnapMode, original, projected);
        }

        public void AddOsnapPoint(global::Prisarix.CadInterop.Objects.Primitives.ObjectId id, global::Prisarix.CadInterop.Objects.Primitives.OsnapMode osnapMode, in global::Prisarix.Common.ValueObjects.Common.Position3D original, in global::Prisarix.Common.ValueObjects.Common.Position3D projected)
        {
            var @__interceptorMethodName__ = "Eldeza.CadViewEntities.ConcurrentSpaceRigidViewEntity2DViewOsnapManager.AddOsnapPoint";
            var @__interceptorArgumentBuilder__ = new global::System.Text.StringBuilder();
            @__interceptorArgumentBuilder__.Append($"Prisarix.CadInterop.Objects.Primitives.ObjectId id = {id} ");
            @__interceptorArgumentBuilder__.Append($"Prisarix.CadInterop.Objects.Primitives.OsnapMode osnapMode = {osnapMode} ");
            @__interceptorArgumentBuilder__.Append($"Prisarix.Common.ValueObjects.Common.Position3D original = {original} ");
            @__interceptorArgumentBuilder__.Append($"Prisarix.Common.ValueObjects.Common.Position3D projected = {projected} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", @__interceptorMethodName__, @__interceptorArgumentBuilder__.ToString());
    
            var @__interceptorStopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
           try
            {
                __item0.AddOsnapPoint(id, osnapMode, original, projected);
                @__interceptorStopwatch__.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", @__interceptorMethodName__, @__interceptorStopwatch__.ElapsedMilliseconds);
            }
            catch (global::System.Exception @__interceptorException__)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", @__interceptorMethodName__, @__interceptorException__);
                throw;
            }
        }

        public void Invalidate(global::Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<global::Prisarix.CadInterop.Objects.Primitives.ObjectId> entitiesUnderCursor)
        {
            var @__interceptorMethodName__ = "Eldeza.CadViewEntities.ConcurrentSpaceRigidViewEntity2DViewOsnapManager.Invalidate";
            var @__interceptorArgumentBuilder__ = new global::System.Text.StringBuilder();
            @__interceptorArgumentBuilder__.Append("Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Prisarix.CadInterop.Objects.Primitives.ObjectId> entitiesUnderCursor = RefLike type without ToString() method ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", @__interceptorMethodName__, @__interceptorArgumentBuilder__.ToString());
    
            var @__interceptorStopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
           try
            {
                __item0.Invalidate(entitiesUnderCursor);
                @__interceptorStopwatch__.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", @__interceptorMethodName__, @__interceptorStopwatch__.ElapsedMilliseconds);
            }
            catch (global::System.Exception @__interceptorException__)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", @__interceptorMethodName__, @__interceptorException__);
                throw;
            }
        }

        public bool TryGetOsnapPoint(global::Prisarix.Common.ValueObjects.Common.Position3D snappedPoint, out global::Prisarix.Common.ValueObjects.Common.Position3D original)
        {
            var @__interceptorMethodName__ = "Eldeza.CadViewEntities.ConcurrentSpaceRigidViewEntity2DViewOsnapManager.TryGetOsnapPoint";
            var @__interceptorArgumentBuilder__ = new global::System.Text.StringBuilder();
            @__interceptorArgumentBuilder__.Append($"Prisarix.Common.ValueObjects.Common.Position3D snappedPoint = {snappedPoint} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", @__interceptorMethodName__, @__interceptorArgumentBuilder__.ToString());
    
            var @__interceptorStopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
           try
            {
                var @__interceptorReturnValue__ = __item1.TryGetOsnapPoint(snappedPoint, out original);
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

        public bool TryGetOsnapPoint(global::Prisarix.CadInterop.Objects.Primitives.ObjectId id, global::Prisarix.Common.ValueObjects.Common.Position3D snappedPoint, out global::Prisarix.Common.ValueObjects.Common.Position3D original)
        {
            var @__interceptorMethodName__ = "Eldeza.CadViewEntities.ConcurrentSpaceRigidViewEntity2DViewOsnapManager.TryGetOsnapPoint";
            var @__interceptorArgumentBuilder__ = new global::System.Text.StringBuilder();
            @__interceptorArgumentBuilder__.Append($"Prisarix.CadInterop.Objects.Primitives.ObjectId id = {id} ");
            @__interceptorArgumentBuilder__.Append($"Prisarix.Common.ValueObjects.Common.Position3D snappedPoint = {snappedPoint} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", @__interceptorMethodName__, @__interceptorArgumentBuilder__.ToString());
    
            var @__interceptorStopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
           try
            {
                var @__interceptorReturnValue__ = __item1.TryGetOsnapPoint(id, snappedPoint, out original);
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

        public void Dispose()
        {
            var @__interceptorMethodName__ = "Eldeza.CadViewEntities.ConcurrentSpaceRigidViewEntity2DViewOsnapManager.Dispose";
            var @__interceptorArgumentBuilder__ = new global::System.Text.StringBuilder();
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", @__interceptorMethodName__, @__interceptorArgumentBuilder__.ToString());
    
            var @__interceptorStopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
           try
            {
                __item2.Dispose();
                @__interceptorStopwatch__.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", @__interceptorMethodName__, @__interceptorStopwatch__.ElapsedMilliseconds);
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
