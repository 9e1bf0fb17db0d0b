/*
 * Wraps another IConcurrentDwgExtractor and passes Extract through to it. The arguments are logged
 * at debug level before the call. After it, the returned list and the elapsed milliseconds are
 * logged, or a warning with the exception is written and the exception rethrown. Nothing is
 * cached; each call reaches the wrapped extractor.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Common.Logging;

namespace Eldeza.CadProjectDemo.Commands;

[DebuggerStepThrough]
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
internal sealed class CallLoggerForConcurrentDwgExtractor : global::Eldeza.CadProjectDemo.Commands.IConcurrentDwgExtractor {
    /// <summary>
    /// The wrapped extractor that does all the mesh work.
    /// </summary>
    private readonly global::Eldeza.CadProjectDemo.Commands.IConcurrentDwgExtractor __item0;
    private readonly global::Prisarix.Common.Logging.ILogger _logger;

    internal CallLoggerForConcurrentDwgExtractor(
        global::Eldeza.CadProjectDemo.Commands.IConcurrentDwgExtractor __value,
        global::Prisarix.Common.Logging.ILogger logger) {
        global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _logger = logger;
        __item0 = __value;
    }

    public global::System.Collections.Generic.IReadOnlyList<global::Prisarix.CadInterop.Objects.Primitives.Mesh> Extract(global::Prisarix.CadInterop.Services.EntityToMeshConverter entityToMeshConverter, global::Prisarix.CadInterop.Objects.ICadDbEntity entity, global::Prisarix.CadInterop.Services.IFaceterSettings faceterSettings) {
        var methodName = $"{typeof(global::Eldeza.CadProjectDemo.Commands.ConcurrentDwgExtractor).FullName}.{nameof(global::Eldeza.CadProjectDemo.Commands.ConcurrentDwgExtractor.Extract)}";
        var arguments = new StringBuilder();
        // entityToMeshConverter is represented by a fixed text rather than its value. entity and
        // faceterSettings are formatted through ToString, and a null one shows as an empty value.
        arguments.Append($"{$"{typeof(global::Prisarix.CadInterop.Services.EntityToMeshConverter).FullName}" + " " + $"{nameof(entityToMeshConverter)}"} = RefLike type without {nameof(ToString)}() method ");
        arguments.Append($"{$"{typeof(global::Prisarix.CadInterop.Objects.ICadDbEntity).FullName}" + " " + $"{nameof(entity)}"} = {entity} ");
        arguments.Append($"{$"{typeof(global::Prisarix.CadInterop.Services.IFaceterSettings).FullName}" + " " + $"{nameof(faceterSettings)}"} = {faceterSettings} ");
        global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopWatch = System.Diagnostics.Stopwatch.StartNew();
        try {
            // The list is returned to the caller as the same reference the inner call produced.
            // The wrapper neither copies nor walks the meshes; the logger only receives the list
            // as one value.
            var returnValue = __item0.Extract(entityToMeshConverter, entity, faceterSettings);
            stopWatch.Stop();
            LoggerExtensions.Debug(
                _logger,
                "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                methodName,
                returnValue,
                stopWatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception exception) {
            // Failures are logged at warning level without elapsed time and then rethrown
            // unchanged.
            LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}
