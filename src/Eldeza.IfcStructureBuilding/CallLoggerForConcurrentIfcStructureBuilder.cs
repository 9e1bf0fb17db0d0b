/*
 * Wraps another concurrent IFC structure builder and forwards BuildStructure to it with the same
 * arguments, adding log entries around the call. Before it delegates, it writes one debug entry
 * that lists every argument through string interpolation. After a normal return, it logs the
 * result and the elapsed milliseconds. On an exception, it logs a warning with the exception and
 * rethrows it, so callers see the wrapped builder's results and failures unchanged.
 */
using System.Diagnostics;
using Eldeza.ModelsRepository.Connection;
using Eldeza.IfcMapping;
using Eldeza.IfcImport.Primitives;
using Eldeza.Interceptors;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Eldeza.Utils;
using Prisarix.Common.Logging;
using System.Text;
#pragma warning disable 1591

namespace Eldeza.IfcStructureBuilding;

/// <summary>
///     An implementation of the <see cref="IConcurrentIfcStructureBuilder"/> interface that additionally
///     logs calls to its methods.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentIfcStructureBuilder : IConcurrentIfcStructureBuilder
{
    private readonly IConcurrentIfcStructureBuilder __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentIfcStructureBuilder(IConcurrentIfcStructureBuilder __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        __item0 = __value;
    }

    public IfcModelStructure BuildStructure(
        RepositoryWriteAccess writeAccess,
        IfcProjectDataTransferObject ifcProjectDto,
        ConstantSet<string> excludedTypes,
        IfcPropertiesImportMode propertiesImportMode,
        IErrorsCollector errorsCollector,
        IIfcMappingProfile? mappingProfile)
    {
        var __method = "Eldeza.IfcStructureBuilding.ConcurrentIfcStructureBuilder.BuildStructure";

        // The argument text is built before the wrapped call, so it shows the arguments as they
        // were on entry. A null mappingProfile interpolates as an empty string and appears as
        // "mappingProfile = ".
        var sb = new StringBuilder();
        sb.Append($"Eldeza.ModelsRepository.Connection.RepositoryWriteAccess writeAccess = {writeAccess} ");
        sb.Append($"Eldeza.IfcImport.Primitives.IfcProjectDataTransferObject ifcProjectDto = {ifcProjectDto} ");
        sb.Append($"Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<string> excludedTypes = {excludedTypes} ");
        sb.Append($"Eldeza.IfcMapping.IfcPropertiesImportMode propertiesImportMode = {propertiesImportMode} ");
        sb.Append($"Eldeza.Utils.IErrorsCollector errorsCollector = {errorsCollector} ");
        sb.Append($"Eldeza.IfcMapping.IIfcMappingProfile? mappingProfile = {mappingProfile} ");

        _logger.Debug("{MethodName} is called {Arguments}", __method, sb.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            var __returnValue = __item0.BuildStructure(writeAccess, ifcProjectDto, excludedTypes, propertiesImportMode, errorsCollector, mappingProfile);

            // The stopwatch is stopped before logging, so the reported time excludes the logging
            // itself. Only the success path reports a time.
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __method, __returnValue, stopwatch.ElapsedMilliseconds);

            return __returnValue;
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __method, __exception);
            // A bare throw keeps the original stack trace. The stopwatch is neither stopped nor
            // reported on this path.
            throw;
        }
    }
}
