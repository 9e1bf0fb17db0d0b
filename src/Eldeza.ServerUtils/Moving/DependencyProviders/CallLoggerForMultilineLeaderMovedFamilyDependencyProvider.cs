/*
 * Wraps another ISpecificMovedFamilyDependencyProvider and passes GetMovedFamilyDependencies and
 * FamilyType through to it, with each call logged and timed. Every member writes a Debug entry
 * with a fixed name and the argument text, times the inner call, and writes a second Debug entry
 * with the result and elapsed milliseconds. When the inner call throws, a Warning carrying the
 * exception is written and the exception is rethrown unchanged. The wrapper's only state is the
 * inner provider and the logger, set once in the constructor.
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
/// <summary>
/// DebuggerStepThrough tells the debugger to step through these members instead of stopping in
/// them.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClassAttribute()]
internal sealed class CallLoggerForMultilineLeaderMovedFamilyDependencyProvider : Eldeza.ServerUtils.Moving.DependencyProviders.ISpecificMovedFamilyDependencyProvider
{
    private readonly Eldeza.ServerUtils.Moving.DependencyProviders.ISpecificMovedFamilyDependencyProvider __item0;
    private readonly Prisarix.Common.Logging.ILogger _logger;

    internal CallLoggerForMultilineLeaderMovedFamilyDependencyProvider(Eldeza.ServerUtils.Moving.DependencyProviders.ISpecificMovedFamilyDependencyProvider __value, Prisarix.Common.Logging.ILogger logger)
    {
        // Null is checked for both arguments before any field is set.
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    public Eldeza.ServerUtils.Moving.DependencyProviders.MovedObjectWithDependencies GetMovedFamilyDependencies(Eldeza.ModelsRepository.PredefinedFamilies.IReadOnlyPredefinedFamily family, Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ModelsRepository.DataProvider.ProductInstanceOrFamilyId> movedObjects, Eldeza.ModelsRepository.Connection.IRepositoryReadAccess connection)
    {
        // Constant text, logged whatever implementation __item0 actually holds.
        string methodName = "Eldeza.ServerUtils.Moving.DependencyProviders.MultilineLeaderMovedFamilyDependencyProvider.GetMovedFamilyDependencies";
        System.Text.StringBuilder arguments = new System.Text.StringBuilder();
        // Interpolation calls each value's ToString(), and a null argument shows as empty text
        // after the equals sign.
        arguments.Append($"Eldeza.ModelsRepository.PredefinedFamilies.IReadOnlyPredefinedFamily family = {family} ");
        arguments.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ModelsRepository.DataProvider.ProductInstanceOrFamilyId> movedObjects = {movedObjects} ");
        arguments.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess connection = {connection} ");
        Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        // The stopwatch starts after the entry log, so only the inner call is timed.
        System.Diagnostics.Stopwatch stopwatch_ = System.Diagnostics.Stopwatch.StartNew();
        try {
            Eldeza.ServerUtils.Moving.DependencyProviders.MovedObjectWithDependencies result = __item0.GetMovedFamilyDependencies(family, movedObjects, connection);
            stopwatch_.Stop();
            // ElapsedMilliseconds truncates, so a call under one millisecond is reported as 0.
            Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch_.ElapsedMilliseconds);
            return result;
        }
        catch (System.Exception exception)
        {
            // Elapsed time is not logged on this path; the bare throw preserves the exception and
            // its stack trace.
            Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public System.Type FamilyType
    {
        get
        {
            string methodName = "Eldeza.ServerUtils.Moving.DependencyProviders.MultilineLeaderMovedFamilyDependencyProvider.get_FamilyType";
            System.Text.StringBuilder arguments = new System.Text.StringBuilder();
            // The getter has no arguments, so the argument text is always empty.
            Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
            System.Diagnostics.Stopwatch stopwatch_ = System.Diagnostics.Stopwatch.StartNew();
            try {
                System.Type result = __item0.FamilyType;
                stopwatch_.Stop();
                Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch_.ElapsedMilliseconds);
                return result;
            }
            catch (System.Exception exception)
            {
                Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}}
