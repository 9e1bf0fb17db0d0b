/*
 * Wraps an IConcurrentImportCompanionProductsProvider and logs calls to GetCompanionProducts,
 * which returns product ids for a product given a repository read access. The call is logged at
 * Debug on entry and on return, with the elapsed milliseconds. An exception is logged as a Warning
 * and rethrown.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.ServerUtils.ImportToProject;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.JointElementsSelectionProfile;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentJointElementsSelectionProfileImportCompanionProductsProvider : IConcurrentImportCompanionProductsProvider
{
    private readonly IConcurrentImportCompanionProductsProvider __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentJointElementsSelectionProfileImportCompanionProductsProvider(IConcurrentImportCompanionProductsProvider __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull<IConcurrentImportCompanionProductsProvider>(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull<ILogger>(logger, nameof(logger));

        this._logger = logger;
        this.__item0 = __value;
    }

    public System.Collections.Generic.IReadOnlyCollection<ProductId> GetCompanionProducts(IRepositoryReadAccess readAccess, IReadOnlyProduct product)
    {
        // The logged name uses this class's selection-profile-specific name rather than the
        // interface's, so entries identify this provider among other companion product providers.
        const string methodName = "Eldeza.JointElementsSelectionProfile.ConcurrentJointElementsSelectionProfileImportCompanionProductsProvider.GetCompanionProducts";

        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
        arguments.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProduct product = {product} ");

        this._logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            // The collection is handed back as the same reference the inner provider returned. How
            // it appears as ReturnValue in the log depends on the logger's rendering.
            System.Collections.Generic.IReadOnlyCollection<ProductId> returnValue = this.__item0.GetCompanionProducts(readAccess, product);
            stopwatch.Stop();

            this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);


            return returnValue;
        } catch (Exception exception)
        {
            this._logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // A bare throw keeps the original stack trace after the Warning is written.
            throw;
        }
    }
}
