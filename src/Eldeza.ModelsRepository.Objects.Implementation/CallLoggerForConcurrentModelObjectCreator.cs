/*
 * Wraps an IConcurrentModelObjectCreator so that each NewModelObject call is logged around a
 * pass-through to the wrapped instance. A Debug entry lists the arguments, then the call is timed
 * with a Stopwatch, and a second Debug entry gives the result and the elapsed milliseconds. If the
 * wrapped call throws, a Warning records the exception and it is rethrown unchanged. The proxy
 * adds no other behaviour and holds no mutable state.
 */
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard.ParameterCheck;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ModelsRepository.Objects.Implementation;

/// <summary><see cref="IConcurrentModelObjectCreator"/> interceptor that uses a logger to log method calls.<br/>
/// Dependency: <see cref="ILogger"/></summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentModelObjectCreator : IConcurrentModelObjectCreator
{
    /// <summary>
    /// Wrapped instance that does the real work; it is set once in the constructor and is not null
    /// once the constructor returns.
    /// </summary>
    private readonly IConcurrentModelObjectCreator __item0;

    private readonly ILogger _logger;

    internal CallLoggerForConcurrentModelObjectCreator(
        IConcurrentModelObjectCreator __value,
        ILogger logger)
    {
        // Both checks run before any field is assigned, so a null dependency fails at construction
        // instead of surfacing later inside NewModelObject.
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;

        __item0 = __value;
    }

    public IRepositoryObject NewModelObject(IRepositoryConnectionDataAccess connection, IDataDescriptor dataDescriptor, InstanceId id)
    {
        const string MethodName = "Eldeza.ModelsRepository.Objects.Implementation.ConcurrentModelObjectCreator.NewModelObject";

        // Interpolation formats each argument with its ToString, and a null argument shows as
        // empty text after the equals sign.
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.Connection.IRepositoryConnectionDataAccess connection = {connection} ");
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.IDataDescriptor dataDescriptor = {dataDescriptor} ");
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");

        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());

        // The stopwatch starts after the entry log, so the reported time covers only the wrapped
        // call.
        var stopwatch = Stopwatch.StartNew();

        try
        {
            var returnValue = __item0.NewModelObject(connection, dataDescriptor, id);

            stopwatch.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, returnValue, stopwatch.ElapsedMilliseconds);

            return returnValue;
        }
        catch (Exception exception)
        {
            // The catch only logs, and no elapsed time is written on this path; the bare throw
            // rethrows the same exception with its original stack trace.
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);

            throw;
        }
    }
}
