/*
 * Wraps an IFC model importer and logs at Debug level each request to create a product from the
 * model and insert an instance, with the product id. The call goes on unchanged to the wrapped
 * importer. An exception thrown while starting it is logged at Error level and rethrown.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.CadPlatform.Tasks;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;

namespace Eldeza.CadProjectDemo.Commands.Ifc;

[DebuggerStepThrough]
[InterceptorProxyClassAttribute]
internal sealed class CallLoggerForIfcModelImporter : IIfcModelImporter
{
    private readonly IIfcModelImporter _inner;
    private readonly ILogger _logger;

    internal CallLoggerForIfcModelImporter(IIfcModelImporter __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        _inner = __value;
    }

    public CadTask CreateProductFromIfcModelAndInsertInstanceAsync(ProductId productToInsertInstanceId)
    {
        const string methodName = "Eldeza.CadProjectDemo.Commands.Ifc.IfcModelImporter.CreateProductFromIfcModelAndInsertInstanceAsync";
        var arguments = new StringBuilder();
        // The product id is written through its string form.
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.ProductId productToInsertInstanceId = {productToInsertInstanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        try
        {
            // Not awaited, so a failure inside the returned task bypasses the catch below.
            var task = _inner.CreateProductFromIfcModelAndInsertInstanceAsync(productToInsertInstanceId);
            return task;
        }
        catch (Exception exception)
        {
            _logger.Error("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}
