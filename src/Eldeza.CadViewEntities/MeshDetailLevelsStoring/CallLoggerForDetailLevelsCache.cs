/*
 * Wraps a detail-levels cache so that TryGet and Build are each logged at Debug. On entry the log
 * shows the mesh and cutting parameters; on return it shows the elapsed milliseconds, plus the
 * result for TryGet. Exceptions from the wrapped cache are logged at Warning and rethrown
 * unchanged, so callers get the same behaviour as with the bare cache.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.Mesh;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
// ReSharper disable InconsistentNaming
namespace Eldeza.CadViewEntities.MeshDetailLevelsStoring
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    [NanoClass(
        Accessibility.Internal,
        StaticModifier.NotStatic,
        SealedModifier.Sealed)]
    internal sealed class CallLoggerForDetailLevelsCache : IDetailLevelsCache
    {
        private readonly IDetailLevelsCache __item0;
        private readonly ILogger _logger;
        
        /// <summary>
        /// Unlike the controller proxy, the wrapped object already arrives typed as
        /// IDetailLevelsCache, so no cast can fail here. Both arguments must be non-null.
        /// </summary>
        internal CallLoggerForDetailLevelsCache(IDetailLevelsCache __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);
            _logger = logger;
            __item0 = __value;
        }
        
        public bool TryGet(Mesh.Mesh mesh, MeshCuttingParameters meshCuttingParameters, [MaybeNullWhen(false)] out SetOfCutDetailLevels setOfCutDetailLevels)
        {
            // The logged name is the name of the wrapped DetailLevelsCache method, not of this
            // proxy.
            const string methodName = "Eldeza.CadViewEntities.MeshDetailLevelsStoring.DetailLevelsCache.TryGet";
            var builder = new StringBuilder();
            builder.Append($"Eldeza.Mesh.Mesh mesh = {mesh} ");
            builder.Append($"Eldeza.Mesh.MeshCuttingParameters meshCuttingParameters = {meshCuttingParameters} ");
            _logger.Debug(
                "{MethodName} is called {Arguments}",
                methodName,
                builder.ToString());
            var stopWatch = Stopwatch.StartNew();
            try
            {
                // The out value is whatever the inner cache sets. Only the boolean result is
                // logged, not the set that was found.
                var returnValue = __item0.TryGet(mesh, meshCuttingParameters, out setOfCutDetailLevels);
                stopWatch.Stop();
                _logger.Debug(
                    "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    methodName,
                    returnValue,
                    stopWatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (Exception exception)
            {
                // On failure no elapsed time is logged, and the bare throw keeps the original
                // stack trace.
                _logger.Warning(
                    "{MethodName} throws {@Exception}",
                    methodName,
                    exception);
                throw;
            }
        }
        
        /// <summary>
        /// Build returns nothing, so its success entry reports only the elapsed time. That time
        /// covers the whole inner build, including any loading from storage or generation the cache
        /// does.
        /// </summary>
        public void Build(Mesh.Mesh mesh, MeshCuttingParameters meshCuttingParameters)
        {
            const string methodName = "Eldeza.CadViewEntities.MeshDetailLevelsStoring.DetailLevelsCache.Build";
            var builder = new StringBuilder();
            builder.Append($"Eldeza.Mesh.Mesh mesh = {mesh} ");
            builder.Append($"Eldeza.Mesh.MeshCuttingParameters meshCuttingParameters = {meshCuttingParameters} ");
            _logger.Debug(
                "{MethodName} is called {Arguments}",
                methodName,
                builder.ToString());
            var stopWatch = Stopwatch.StartNew();
            try
            {
                __item0.Build(mesh, meshCuttingParameters);
                stopWatch.Stop();
                _logger.Debug(
                    "{MethodName} returns for {ElapsedTime} ms",
                    methodName,
                    stopWatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning(
                    "{MethodName} throws {@Exception}",
                    methodName,
                    exception);
                throw;
            }
        }
    }
}
