/*
 * Wraps an IConcurrentJointElementsProductsProvider and logs both of its queries. One query
 * returns the catalog of available joint products. The other returns the products that are
 * unavailable for a set of product ids. Each call writes a Debug entry with the arguments and
 * forwards them unchanged to the inner provider. It then writes a Debug entry with the result and
 * the elapsed milliseconds. An exception is logged as a Warning and rethrown. The repository read
 * access is only forwarded and formatted for the log; the wrapper itself never reads through it.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.JointElementsSelectionProfile;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentJointElementsProductsProvider : IConcurrentJointElementsProductsProvider
{
    private readonly IConcurrentJointElementsProductsProvider __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentJointElementsProductsProvider(IConcurrentJointElementsProductsProvider __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull<IConcurrentJointElementsProductsProvider>(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull<ILogger>(logger, nameof(logger));

        this._logger = logger;
        this.__item0 = __value;
    }

    public JointElementsProductsCatalog GetAvailableJointProducts(IRepositoryReadAccess readAccess,
                                                                  ConstantList<SelectionProfileJointElementType> equipmentTypes)
    {
        // The name is the wrapped implementation's method, so entries line up with the concrete
        // provider rather than this wrapper.
        const string methodName = "Eldeza.JointElementsSelectionProfile.ConcurrentJointElementsProductsProvider.GetAvailableJointProducts";

        var arguments = new StringBuilder();
        // Each argument becomes text made of the full type name, the parameter name, an equals
        // sign and the value, followed by a trailing space. Interpolation uses the value's
        // ToString, so a null argument shows as nothing after the equals sign.
        arguments.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
        // The list is rendered through its own ToString, so what the log shows for the element
        // types depends on ConstantList's formatting.
        arguments.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ModelsRepository.DataProvider.SelectionProfileJointElementType> equipmentTypes = {equipmentTypes} ");

        this._logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            // Both arguments go to the inner provider exactly as received; the wrapper does not
            // check them.
            JointElementsProductsCatalog returnValue = this.__item0.GetAvailableJointProducts(readAccess, equipmentTypes);
            stopwatch.Stop();

            this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);


            return returnValue;
        } catch (Exception exception)
        {
            this._logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public UnavailableJointElementProducts GetUnavailableJointProducts(IRepositoryReadAccess readAccess,
                                                                       ConstantSet<ProductId> productIds,
                                                                       ConstantList<SelectionProfileJointElementType> equipmentTypes)
    {
        const string methodName = "Eldeza.JointElementsSelectionProfile.ConcurrentJointElementsProductsProvider.GetUnavailableJointProducts";

        var arguments = new StringBuilder();
        // The type names inside these strings are plain text and are not tied to the parameter
        // types, so renaming or moving a type leaves the logged name as written.
        arguments.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
        arguments.Append($"Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<Eldeza.ModelsRepository.DataProvider.ProductId> productIds = {productIds} ");
        arguments.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ModelsRepository.DataProvider.SelectionProfileJointElementType> equipmentTypes = {equipmentTypes} ");

        this._logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            // The three arguments are forwarded in the same order in which this method received
            // them.
            UnavailableJointElementProducts returnValue = this.__item0.GetUnavailableJointProducts(readAccess, productIds, equipmentTypes);
            stopwatch.Stop();

            this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);


            return returnValue;
        } catch (Exception exception)
        {
            this._logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // A bare throw keeps the original stack trace for callers.
            throw;
        }
    }
}
