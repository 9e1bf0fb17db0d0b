/*
 * Wraps a detail-levels controller so that each call to its lookup and to its Dispose is logged at
 * Debug with the arguments, the result and the elapsed milliseconds. Any exception is logged at
 * Warning and then rethrown. The wrapped object arrives as a plain object and is held through two
 * interfaces, so both calls reach the same instance. The proxy only adds logging and changes no
 * result.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.Mesh;
using Eldeza.ModelsRepository.DataProvider;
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
    internal sealed class CallLoggerForConcurrentDetailLevelsController : IDisposable, IConcurrentInstanceDetailLevelsStorage
    {
        /// <summary>
        /// Both fields point at the same wrapped object, seen through the two interfaces this proxy
        /// forwards.
        /// </summary>
        private readonly IConcurrentInstanceDetailLevelsStorage __item0;
        private readonly IDisposable __item1;
        private readonly ILogger _logger;
        
        internal CallLoggerForConcurrentDetailLevelsController(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);
            _logger = logger;
            // The casts throw InvalidCastException unless the object implements both
            // IConcurrentInstanceDetailLevelsStorage and IDisposable.
            __item0 = (IConcurrentInstanceDetailLevelsStorage)__value;
            __item1 = (IDisposable)__value;
        }
        
        public bool TryGetDetailLevelsWithNewParameters(InstanceId entityId, Mesh.Mesh mesh, MeshCuttingParameters meshCuttingParameters, [MaybeNullWhen(false)] out SetOfCutDetailLevels setOfCutDetailLevels)
        {
            // The logged name is the name of the wrapped ConcurrentDetailLevelsController method,
            // not of this proxy.
            const string methodName = "Eldeza.CadViewEntities.MeshDetailLevelsStoring.ConcurrentDetailLevelsController.TryGetDetailLevelsWithNewParameters";
            var builder = new StringBuilder();
            // Each argument is rendered through its ToString, so what appears in the log depends
            // on how those types format themselves.
            builder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId entityId = {entityId} ");
            builder.Append($"Eldeza.Mesh.Mesh mesh = {mesh} ");
            builder.Append($"Eldeza.Mesh.MeshCuttingParameters meshCuttingParameters = {meshCuttingParameters} ");
            _logger.Debug(
                "{MethodName} is called {Arguments}",
                methodName,
                builder.ToString());
            // Elapsed time covers only the inner call, and it is logged only when the call returns
            // normally.
            var stopWatch = Stopwatch.StartNew();
            try
            {
                var returnValue = __item0.TryGetDetailLevelsWithNewParameters(entityId, mesh, meshCuttingParameters, out setOfCutDetailLevels);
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
                // The Warning entry has no elapsed time. The bare throw rethrows with the original
                // stack trace, so callers see the same exception they would see without the proxy.
                _logger.Warning(
                    "{MethodName} throws {@Exception}",
                    methodName,
                    exception);
                throw;
            }
        }
        
        public void Dispose()
        {
            const string methodName = "Eldeza.CadViewEntities.MeshDetailLevelsStoring.ConcurrentDetailLevelsController.Dispose";
            // Dispose takes no arguments, so the builder stays empty and the call entry ends with
            // an empty arguments string.
            var builder = new StringBuilder();
            _logger.Debug(
                "{MethodName} is called {Arguments}",
                methodName,
                builder.ToString());
            var stopWatch = Stopwatch.StartNew();
            try
            {
                __item1.Dispose();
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
