/*
 * Wraps an IFC model file data extractor and logs each ExtractAsync call at Debug level with its
 * path. It passes the call on to the wrapped extractor and logs at Error level any exception that
 * escapes that call.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.CadPlatform.Tasks;
using Eldeza.IfcImport.Primitives;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.CadProjectDemo.Commands.Ifc;

[DebuggerStepThrough]
[InterceptorProxyClassAttribute]
internal sealed class CallLoggerForIfcModelFileDataExtractor : IIfcModelFileDataExtractor
{
    private readonly IIfcModelFileDataExtractor _inner;
    private readonly ILogger _logger;

    internal CallLoggerForIfcModelFileDataExtractor(IIfcModelFileDataExtractor __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        _inner = __value;
    }

    public CadTask<IfcProjectDataTransferObject> ExtractAsync(IfcModelFilePath filePath)
    {
        // The logged name refers to the wrapped implementation, not to this proxy.
        const string methodName = "Eldeza.CadProjectDemo.Commands.Ifc.IfcModelFileDataExtractor.ExtractAsync";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.IfcImport.Primitives.IfcModelFilePath filePath = {filePath} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        try
        {
            // The task is returned without being awaited, so the catch sees only exceptions thrown
            // while starting the call; a task that fails later is passed back unlogged.
            var task = _inner.ExtractAsync(filePath);
            return task;
        }
        catch (Exception exception)
        {
            // A bare throw rethrows with the original stack trace after logging.
            _logger.Error("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}
