/*
 * Decorates a mapping profile provider with logging for its two lookups, one for import and one
 * for export. Each lookup logs its method name and the text of every input argument at debug
 * level, times the inner call with a stopwatch, and then logs the boolean result with the elapsed
 * milliseconds. A thrown exception is logged as a warning and rethrown. Callers therefore see the
 * same result, out value and exceptions as they would from the wrapped provider.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.IfcMapping;
using Eldeza.IfcMapping.DataBuilding;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Utils;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.Import.CommandHandlers;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForIfcMappingProfileProvider : IIfcMappingProfileProvider
{
    private readonly IIfcMappingProfileProvider __item0;
    
    private readonly ILogger _logger;
    
    /// <summary>
    /// Null checks on both arguments run before any field is set.
    /// </summary>
    internal CallLoggerForIfcMappingProfileProvider(IIfcMappingProfileProvider __value, ILogger logger)
    {
        ThrowIf.Argument.IsNull(__value, nameof(__value));
        ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }
    
    public bool TryGetMappingProfileForImport(
        IRepositoryReadAccess readConnection,
        ProductId profileId,
        IfcVersion ifcVersion,
        IErrorsCollector errorsCollector,
        [MaybeNullWhen(false)] out IIfcMappingProfile mappingProfile)
    {
        // The logged name is a fixed literal, not derived from this class or by reflection, so
        // renaming the method leaves the log text unchanged.
        var method_ = 
            "Eldeza.Import.CommandHandlers.IfcMappingProfileProvider.TryGetMappingProfileForImport";
        var arguments_ = new StringBuilder();
        // Each argument is written as "type name = value " using its string conversion. A null
        // argument leaves the value part empty under C# interpolation, and the trailing space
        // separates one entry from the next.
        arguments_.Append(
            $"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readConnection = {readConnection} ");
        arguments_.Append($"Eldeza.ModelsRepository.DataProvider.ProductId profileId = {profileId} ");
        arguments_.Append(
            $"Eldeza.ModelsRepository.DataProvider.IfcVersion ifcVersion = {ifcVersion} ");
        arguments_.Append($"Eldeza.Utils.IErrorsCollector errorsCollector = {errorsCollector} ");
        // The argument text is built before the logger call, so its cost is paid even if the
        // logger discards debug messages.
        _logger.Debug("{MethodName} is called {Arguments}", method_, arguments_.ToString());
        var stopwatch_ = Stopwatch.StartNew();
        try
        {
            // The inner provider fills the mapping profile, which is returned untouched; the log
            // records only the true or false result.
            var result_ = __item0.TryGetMappingProfileForImport(readConnection, profileId, ifcVersion, errorsCollector, out mappingProfile);
            stopwatch_.Stop();
            _logger.Debug(
                "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", method_, result_, stopwatch_.ElapsedMilliseconds);
            return result_;
        }
        catch (Exception exception_)
        {
            _logger.Warning("{MethodName} throws {@Exception}", method_, exception_);
            throw;
        }
    }
    
    public bool TryGetMappingProfileForExport(
        IRepositoryReadAccess readConnection,
        IfcExportProfileSelection profileSelection,
        IfcVersion ifcVersion,
        IErrorsCollector errorsCollector,
        [MaybeNullWhen(false)] out IfcExportProfileSettings profileSettings)
    {
        var method_ = 
            "Eldeza.Import.CommandHandlers.IfcMappingProfileProvider.TryGetMappingProfileForExport";
        var arguments_ = new StringBuilder();
        arguments_.Append(
            $"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readConnection = {readConnection} ");
        arguments_.Append(
            $"Eldeza.IfcMapping.IfcExportProfileSelection profileSelection = {profileSelection} ");
        arguments_.Append(
            $"Eldeza.ModelsRepository.DataProvider.IfcVersion ifcVersion = {ifcVersion} ");
        arguments_.Append($"Eldeza.Utils.IErrorsCollector errorsCollector = {errorsCollector} ");
        _logger.Debug("{MethodName} is called {Arguments}", method_, arguments_.ToString());
        var stopwatch_ = Stopwatch.StartNew();
        try
        {
            // This follows the same pattern as the import lookup: profileSettings comes straight
            // from the wrapped provider and is not logged.
            var result_ = __item0.TryGetMappingProfileForExport(
                readConnection,
                profileSelection,
                ifcVersion,
                errorsCollector,
                out profileSettings);
            stopwatch_.Stop();
            _logger.Debug(
                "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", method_, result_, stopwatch_.ElapsedMilliseconds);
            return result_;
        }
        catch (Exception exception_)
        {
            // No elapsed time is logged on failure, because the stopwatch is read only on the
            // success path; the bare throw keeps the original stack trace.
            _logger.Warning("{MethodName} throws {@Exception}", method_, exception_);
            throw;
        }
    }
}
