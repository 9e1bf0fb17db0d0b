namespace Eldeza.ExportViewToDwg.ExportDataBuilding.DocumentationRegisters;

using Prisarix.Common.Guard;
using System;
using Eldeza.ExportViewToDwg.BasicData;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using System.Diagnostics;

[InterceptorProxyClass]
[DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentDocumentationRegistersExportDataBuilder :
    IConcurrentDocumentationRegistersExportDataBuilder
{
    private readonly IConcurrentDocumentationRegistersExportDataBuilder _value;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentDocumentationRegistersExportDataBuilder(
        IConcurrentDocumentationRegistersExportDataBuilder __value,
        Prisarix.Common.Logging.ILogger logger)
    {
        ThrowIf.Argument.IsNull(__value);
        ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        _value = __value;
    }

    /// <summary>
    /// Gets export data for documentation registers of the target view.
    /// </summary>
    /// <param name="readAccess">Repository read access used to read source objects.</param>
    /// <param name="targetView">View instance used as target export context.</param>
    /// <param name="targetProductName">Target product name used for view local stamp symbols.</param>
    /// <returns>Export data for all documentation registers with a specific target view instance.</returns>
    public Prisarix.Collections.WriteProtected.Constant.List.ConstantList<PlacedTableExportData<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationRegisterFillInput>> Build(Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess,Eldeza.ModelsRepository.Views.IReadOnlyProductView targetView,string targetProductName)
    {
        const string methodName =
            "Eldeza.ExportViewToDwg.ExportDataBuilding.DocumentationRegisters.ConcurrentDocumentationRegistersExportDataBuilder.Build";

        var args = new System.Text.StringBuilder();
        args.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
        args.Append($"Eldeza.ModelsRepository.Views.IReadOnlyProductView targetView = {targetView} ");
        args.Append($"string targetProductName = {targetProductName} ");

        _logger.Debug(
            "{MethodName} is called {Arguments}",
            methodName,
            args.ToString());
        var stopWatch = Stopwatch.StartNew();
        try
        {
            var retVal = _value.Build(readAccess,targetView,targetProductName);
            stopWatch.Stop();

            _logger.Debug(
                "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                methodName,
                retVal,
                stopWatch.ElapsedMilliseconds);

            return retVal;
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
