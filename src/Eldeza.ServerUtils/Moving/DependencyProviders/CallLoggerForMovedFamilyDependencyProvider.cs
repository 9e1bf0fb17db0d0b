/*
 * Decorates an IMovedFamilyDependencyProvider so that each GetMovedFamilyDependencies call is
 * logged and timed, while the call and its result pass through unchanged. Entry and successful
 * return are logged at Debug level, with the argument text, the result and the elapsed
 * milliseconds. An exception is logged as a Warning and then rethrown, so callers see the same
 * failure they would get without the wrapper.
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
internal sealed class CallLoggerForMovedFamilyDependencyProvider : Eldeza.ServerUtils.Moving.DependencyProviders.IMovedFamilyDependencyProvider
{
    private readonly Eldeza.ServerUtils.Moving.DependencyProviders.IMovedFamilyDependencyProvider __item0;
    private readonly Prisarix.Common.Logging.ILogger _logger;

    internal CallLoggerForMovedFamilyDependencyProvider(Eldeza.ServerUtils.Moving.DependencyProviders.IMovedFamilyDependencyProvider __value, Prisarix.Common.Logging.ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    public Eldeza.ServerUtils.Moving.DependencyProviders.MovedObjectWithDependencies GetMovedFamilyDependencies(Eldeza.ModelsRepository.PredefinedFamilies.IReadOnlyPredefinedFamily family, Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ModelsRepository.DataProvider.ProductInstanceOrFamilyId> movedObjects, Eldeza.ModelsRepository.Connection.IRepositoryReadAccess connection)
    {
        // Fixed text; it is logged as it stands and does not reflect the runtime type of __item0.
        string methodName = "Eldeza.ServerUtils.Moving.DependencyProviders.MovedFamilyDependencyProvider.GetMovedFamilyDependencies";
        System.Text.StringBuilder arguments = new System.Text.StringBuilder();
        // Values are formatted through their ToString() text, and a null argument shows as nothing
        // after the equals sign.
        arguments.Append($"Eldeza.ModelsRepository.PredefinedFamilies.IReadOnlyPredefinedFamily family = {family} ");
        arguments.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ModelsRepository.DataProvider.ProductInstanceOrFamilyId> movedObjects = {movedObjects} ");
        arguments.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess connection = {connection} ");
        Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        // Timing starts only after the entry message, so the cost of building and writing that
        // message is excluded.
        System.Diagnostics.Stopwatch stopwatch_ = System.Diagnostics.Stopwatch.StartNew();
        try {
            Eldeza.ServerUtils.Moving.DependencyProviders.MovedObjectWithDependencies result = __item0.GetMovedFamilyDependencies(family, movedObjects, connection);
            stopwatch_.Stop();
            // Elapsed time is truncated to whole milliseconds.
            Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch_.ElapsedMilliseconds);
            return result;
        }
        catch (System.Exception exception)
        {
            // The exception is logged as a structured value, and the bare throw keeps its original
            // stack trace for the caller.
            Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}}
