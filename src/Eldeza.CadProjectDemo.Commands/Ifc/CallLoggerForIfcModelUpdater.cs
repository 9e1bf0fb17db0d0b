/*
 * Forwards each project-update request to a wrapped updater. It writes a debug entry naming the
 * project id before the call and an error entry for any exception raised while the call starts.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.CadPlatform.Tasks;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;

namespace Eldeza.CadProjectDemo.Commands.Ifc;

/// <summary>
/// Logging proxy for the updater: logs the project id on entry and logs and rethrows synchronous
/// exceptions at error level.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClassAttribute]
internal sealed class CallLoggerForIfcModelUpdater : IIfcModelUpdater
{
    private readonly IIfcModelUpdater _inner;
    private readonly ILogger _logger;

    internal CallLoggerForIfcModelUpdater(IIfcModelUpdater __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        _inner = __value;
    }

    public CadTask UpdateProductsFromIfcModelAsync(ImportedIfcProjectId ifcProjectId)
    {
        // The logged name is the wrapped updater's method, not this proxy's, so log entries read
        // as direct calls to the updater.
        const string methodName = "Eldeza.CadProjectDemo.Commands.Ifc.IfcModelUpdater.UpdateProductsFromIfcModelAsync";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.ImportedIfcProjectId ifcProjectId = {ifcProjectId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        try
        {
            // The task is handed back without being awaited, so only exceptions thrown before it
            // is returned reach the catch; later faults inside the task go unlogged here.
            var task = _inner.UpdateProductsFromIfcModelAsync(ifcProjectId);
            return task;
        }
        catch (Exception exception)
        {
            _logger.Error("{MethodName} throws {@Exception}", methodName, exception);
            // A bare throw keeps the original stack trace, so callers see the same exception they
            // would without the proxy.
            throw;
        }
    }
}
