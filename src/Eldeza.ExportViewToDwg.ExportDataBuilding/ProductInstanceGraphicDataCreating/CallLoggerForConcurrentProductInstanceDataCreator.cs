/*
 * Wraps an IConcurrentProductInstanceDataCreator and forwards each Create call to it unchanged.
 * Before the call it logs the method name and all four arguments at debug level. After the call it
 * logs the result and the elapsed milliseconds. If the call throws, it logs the exception at
 * warning level and rethrows it. The logged method name is a fixed string naming
 * ConcurrentProductInstanceDataCreator.Create. The constructor rejects a null wrapped creator or a
 * null logger.
 */
using System.Diagnostics;
using System.Text;

using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.Filters;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.ExportViewToDwg.ExportDataBuilding.ProductInstanceGraphicDataCreating;

/// <summary>
/// DebuggerStepThrough makes the debugger step over this wrapper's code and go straight into the
/// wrapped creator.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentProductInstanceDataCreator : IConcurrentProductInstanceDataCreator
{
    #region Private fields

    /// <summary>
    /// The creator that does the work; every call is forwarded to it with the same arguments in the
    /// same order.
    /// </summary>
    private readonly IConcurrentProductInstanceDataCreator __item0;
    private readonly ILogger _logger;

    #endregion


    #region Constructors

    internal CallLoggerForConcurrentProductInstanceDataCreator(IConcurrentProductInstanceDataCreator __value,
        ILogger logger)
    {
        ThrowIf.Argument.IsNull(__value);
        ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = __value;
    }

    #endregion


    #region Interface implementations

    public IDataCacheEntry<IProductInstanceData> Create(IRepositoryReadAccess readConnection,
        IReadOnlyProductInstance productInstance, IReadOnlyProductView targetView,
        ConstantList<IFamilyFilter> familyFilters)
    {
        const string methodName =
            "Eldeza.ExportViewToDwg.ExportDataBuilding.ProductInstanceGraphicDataCreating.ConcurrentProductInstanceDataCreator.Create";

        // Each argument is rendered with its own ToString through interpolation. A null prints as
        // empty text, so logging never throws on a null argument; validation is left to the
        // wrapped creator.
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readConnection = {readConnection} ");
        arguments.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProductInstance productInstance = {productInstance} ");
        arguments.Append($"Eldeza.ModelsRepository.Views.IReadOnlyProductView targetView = {targetView} ");
        // familyFilters is a struct, so it always prints, even when default-constructed.
        arguments.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ModelsRepository.Filters.IFamilyFilter> familyFilters = {familyFilters} ");

        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        // The stopwatch starts after the call entry is written, so the logged time covers only the
        // wrapped call.
        var stopwatch = Stopwatch.StartNew();

        try
        {
            var result = __item0.Create(readConnection,
                productInstance,
                targetView,
                familyFilters);

            stopwatch.Stop();

            // The result is logged as it is and then returned unchanged; the wrapper neither
            // copies nor inspects it.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                methodName,
                result,
                stopwatch.ElapsedMilliseconds);

            return result;
        }
        catch (Exception ex)
        {
            // The exception is logged with its structure, and the bare throw passes it on with its
            // original stack trace. No timing is logged on this path.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);

            throw;
        }
    }

    #endregion
}
