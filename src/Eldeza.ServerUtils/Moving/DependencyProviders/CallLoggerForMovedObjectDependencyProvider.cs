/*
 * Decorates an IMovedObjectDependencyProvider so that each GetOrderedMovedObjectsWithDependencies
 * call is logged at Debug level on entry and on return, with the inner call timed in between. The
 * inner provider's ordered list is returned as it is. An exception is logged as a Warning and
 * rethrown unchanged.
 */
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;

using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Logging;

#nullable disable
namespace Eldeza.ServerUtils.Moving.DependencyProviders
{
[System.Diagnostics.DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClassAttribute()]
internal sealed class CallLoggerForMovedObjectDependencyProvider : Eldeza.ServerUtils.Moving.DependencyProviders.IMovedObjectDependencyProvider
{
    private readonly Eldeza.ServerUtils.Moving.DependencyProviders.IMovedObjectDependencyProvider __item0;
    private readonly Prisarix.Common.Logging.ILogger _logger;

    internal CallLoggerForMovedObjectDependencyProvider(Eldeza.ServerUtils.Moving.DependencyProviders.IMovedObjectDependencyProvider __value, Prisarix.Common.Logging.ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    public Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ServerUtils.Moving.DependencyProviders.MovedObjectWithDependencies> GetOrderedMovedObjectsWithDependencies(Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ModelsRepository.DataProvider.ProductInstanceOrFamilyId> movedObjects, Eldeza.ModelsRepository.Connection.IRepositoryReadAccess connection)
    {
        // The logged name is constant text and does not depend on which implementation the wrapper
        // holds.
        string methodName = "Eldeza.ServerUtils.Moving.DependencyProviders.MovedObjectDependencyProvider.GetOrderedMovedObjectsWithDependencies";
        System.Text.StringBuilder arguments = new System.Text.StringBuilder();
        // The list and the connection appear through their ToString() text, and a null connection
        // appears as empty text.
        arguments.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ModelsRepository.DataProvider.ProductInstanceOrFamilyId> movedObjects = {movedObjects} ");
        arguments.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess connection = {connection} ");
        Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        // Only the delegated call is measured, because the stopwatch starts after the entry log.
        System.Diagnostics.Stopwatch stopwatch_ = System.Diagnostics.Stopwatch.StartNew();
        try {
            Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ServerUtils.Moving.DependencyProviders.MovedObjectWithDependencies> result = __item0.GetOrderedMovedObjectsWithDependencies(movedObjects, connection);
            stopwatch_.Stop();
            // The ordered list is passed to the logger as a structured value, so how it is
            // rendered depends on the logger; elapsed time is whole milliseconds.
            Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch_.ElapsedMilliseconds);
            return result;
        }
        catch (System.Exception exception)
        {
            // The stopwatch result is not logged on failure; the bare throw keeps the original
            // exception and stack trace.
            Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}}
