/*
 * Forwards IConcurrentLeaderCreator.Create to another creator while logging the call. It writes
 * one debug line listing all six arguments, then either one debug line with the elapsed time once
 * Create returns, or a warning with the exception before it is rethrown. Unlike the
 * command-handler wrappers, the constructor takes the typed interface directly, so no cast is
 * involved.
 */
using System;
using System.Diagnostics;
using System.Text;

using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Views;
using Eldeza.Interceptors;

using Prisarix.Common.Logging;

namespace Eldeza.Editor.Basic.Reactors.Leaders;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentLeaderCreator : IConcurrentLeaderCreator
{
    private readonly IConcurrentLeaderCreator concurrentLeaderCreator;

    private readonly ILogger logger;

    internal CallLoggerForConcurrentLeaderCreator(IConcurrentLeaderCreator value,
        ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(value, nameof(value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        this.logger = logger;

        concurrentLeaderCreator = value;
    }

    public void Create(IRepositoryReadAccess access, IProductView view, LeaderType type,
        ProductInstanceId boundProductInstanceId,
        in LeaderPositionParameters position, string? name)
    {
        const string MethodName = "Eldeza.Editor.Basic.Reactors.Leaders." +
                                  "ConcurrentLeaderCreator.Create";

        // The arguments are appended in parameter order; a null name interpolates as empty, giving
        // "string? name =  ".
        var sb = new StringBuilder();
        sb.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess access = {access} ");
        sb.Append($"Eldeza.ModelsRepository.Views.IProductView view = {view} ");
        sb.Append($"Eldeza.ModelsRepository.BasicData.LeaderType type = {type} ");
        sb.Append(
            $"Eldeza.ModelsRepository.DataProvider.ProductInstanceId boundProductInstanceId = {boundProductInstanceId} ");
        sb.Append(
            $"Eldeza.ModelsRepository.BasicData.LeaderPositionParameters position = {position} ");
        sb.Append($"string? name = {name} ");

        logger.Debug("{MethodName} is called {Arguments}", MethodName, sb.ToString());

        var sw = Stopwatch.StartNew();
        try
        {
            // Create returns nothing, so the exit log below has no return value, only the time.
            concurrentLeaderCreator.Create(access, view, type, boundProductInstanceId,
                position, name);

            sw.Stop();
            // The elapsed time is in whole milliseconds, measured by the Stopwatch started just
            // before the forwarded call.
            logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName,
                sw.ElapsedMilliseconds);
        }
        catch (Exception e)
        {
            logger.Warning("{MethodName} throws {@Exception}", MethodName, e);

            throw;
        }
    }

    /// <summary>
    /// Calls made through the interface land here and go on to the public Create, so both routes
    /// log exactly once.
    /// </summary>
    void IConcurrentLeaderCreator.Create(IRepositoryReadAccess access, IProductView view,
        LeaderType type, ProductInstanceId boundProductInstanceId,
        in LeaderPositionParameters position, string? name = null)
    {
        Create(access, view, type, boundProductInstanceId, in position, name);
    }
}
