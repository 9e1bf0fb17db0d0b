/*
 * Logging wrapper around a mask dependency DTO converter that leaves every result unchanged. Its
 * two methods and two property getters follow the same sequence: describe the arguments at Debug
 * level, time the delegated call with a stopwatch, then log either the result with the elapsed
 * milliseconds at Debug level, or the exception at Warning level before rethrowing it. The wrapped
 * converter and the logger are set once in the constructor. The logged names are constant strings
 * naming IfcExportMaskDependencyDtoConverter, whatever converter instance is passed in.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;


namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Serialization;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForIfcExportMaskDependencyDtoConverter: IIfcMaskDependencyDtoConverter {
    /// <summary>
    /// Both arguments are required, and a null in either throws before any field is assigned.
    /// </summary>
    internal CallLoggerForIfcExportMaskDependencyDtoConverter(IIfcMaskDependencyDtoConverter __value, ILogger logger) {
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            __item0 = __value;
        }
    public IfcMaskDependencyDto ToDto(IfcMaskDependency dependency) {
            const string __methodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Serialization.IfcExportMaskDependencyDtoConverter.ToDto";
            var __sb = new StringBuilder();
            // The dependency is logged through its ToString, and a null logs as empty text. Null
            // is not checked here, so a null dependency reaches the wrapped converter, which
            // decides what happens.
            __sb.Append($"Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.IfcMaskDependency dependency = {dependency} ");


            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            var stopwatch = Stopwatch.StartNew();
            try {
                // Exceptions from the wrapped converter, such as its null guard or a failed cast
                // to its own dependency type, are logged and then rethrown.
                var __result = __item0.ToDto(dependency);

                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, stopwatch.ElapsedMilliseconds);
                return __result;
            } catch (Exception exception) {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }
    public bool Matches(IfcMaskDependencyDto dto, IfcMaskDependency dependency) {
            const string __methodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Serialization.IfcExportMaskDependencyDtoConverter.Matches";
            var __sb = new StringBuilder();
            // The two argument descriptions are appended in parameter order. Each ends with a
            // space, which separates them in the single logged string.
            __sb.Append($"Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Serialization.IfcMaskDependencyDto dto = {dto} ");
            __sb.Append($"Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.IfcMaskDependency dependency = {dependency} ");


            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            var stopwatch = Stopwatch.StartNew();
            try {
                // The boolean result is logged as is. A false result from a type or key mismatch
                // is not an exception, so it appears at Debug level, not Warning.
                var __result = __item0.Matches(dto, dependency);

                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, stopwatch.ElapsedMilliseconds);
                return __result;
            } catch (Exception exception) {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }
    /// <summary>
    /// Reading this property is logged like a method call, so each read writes two Debug entries.
    /// IfcMaskInlineDtoConverter reads it once per converter when it builds its lookup tables.
    /// </summary>
    public Type DependencyType {
            get {
                const string __methodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Serialization.IfcExportMaskDependencyDtoConverter.get_DependencyType";
                // A getter has no arguments, so the empty builder produces an empty argument text
                // in the log.
                var __sb = new StringBuilder();


                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
                var stopwatch = Stopwatch.StartNew();
                try {
                    var __result = __item0.DependencyType;

                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, stopwatch.ElapsedMilliseconds);
                    return __result;
                } catch (Exception exception) {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                    throw;
                }
            }
        }
    /// <summary>
    /// This property is logged the same way as DependencyType. It supplies the DTO type key that
    /// IfcMaskInlineDtoConverter uses for its second lookup table.
    /// </summary>
    public Type DtoType {
            get {
                const string __methodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Serialization.IfcExportMaskDependencyDtoConverter.get_DtoType";
                var __sb = new StringBuilder();


                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
                var stopwatch = Stopwatch.StartNew();
                try {
                    var __result = __item0.DtoType;

                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, stopwatch.ElapsedMilliseconds);
                    return __result;
                } catch (Exception exception) {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                    throw;
                }
            }
        }
    /// <summary>
    /// The converter that every member delegates to.
    /// </summary>
    private readonly IIfcMaskDependencyDtoConverter __item0;
    private readonly ILogger _logger;
}
