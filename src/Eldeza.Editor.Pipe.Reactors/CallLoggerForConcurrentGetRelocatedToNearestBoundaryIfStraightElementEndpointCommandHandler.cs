/*
 * Wraps a handler for GetRelocatedToNearestBoundaryIfStraightElementEndpointCommand so that each
 * TryHandle call is logged. The constructor casts one supplied object to the handler interfaces.
 * TryHandle logs the input at debug level, forwards it to that object, and then logs the boolean
 * result with the elapsed milliseconds. An exception from the wrapped handler is logged as a
 * warning and rethrown, so callers get the same result, output and exceptions they would get
 * without the wrapper.
 */
#nullable enable
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common.Logging;

namespace Eldeza.Editor.Pipe.Reactors;

[System.Diagnostics.DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClass]
internal sealed class
    CallLoggerForConcurrentGetRelocatedToNearestBoundaryIfStraightElementEndpointCommandHandler :
    Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<
        Eldeza.ModelsRepository.BasicData.ConnectionForJointElement>,
        Eldeza.Editor.Pipe.Events.GetRelocatedToNearestBoundaryIfStraightElementEndpointCommand>
{
    /// <summary>
    /// Holds the same object as __item1, seen through the non-generic interface; the constructor's
    /// cast throws InvalidCastException if the object does not implement it.
    /// </summary>
    private readonly Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler __item0;
    private readonly Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<
        Eldeza.ModelsRepository.BasicData.ConnectionForJointElement>, 
        Eldeza.Editor.Pipe.Events.GetRelocatedToNearestBoundaryIfStraightElementEndpointCommand> 
        __item1;

    /// <summary>
    /// Both casts run on the same __value, so it must implement the non-generic interface and this
    /// exact generic one. A mismatch fails here at construction instead of at the first call.
    /// </summary>
    internal CallLoggerForConcurrentGetRelocatedToNearestBoundaryIfStraightElementEndpointCommandHandler(
        object __value,
        Prisarix.Common.Logging.ILogger logger) {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = (Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler) __value;
        __item1 = (Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<Eldeza.ModelsRepository.BasicData.ConnectionForJointElement>, Eldeza.Editor.Pipe.Events.GetRelocatedToNearestBoundaryIfStraightElementEndpointCommand>) __value;
    }

    private readonly Prisarix.Common.Logging.ILogger _logger;
    public bool TryHandle(Eldeza.Editor.Pipe.Events.GetRelocatedToNearestBoundaryIfStraightElementEndpointCommand input,
        [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<Eldeza.ModelsRepository.BasicData.ConnectionForJointElement> output) {
        // This is a fixed string, so log entries carry this name whatever the runtime type of the
        // wrapped handler is.
        var __methodName =
            "Eldeza.Editor.Pipe.Reactors.ConcurrentGetRelocatedToNearestBoundaryIfStraightElementEndpointCommandHandler.TryHandle";
        var sb = new System.Text.StringBuilder();
        sb.Append(
            $"Eldeza.Editor.Pipe.Events.GetRelocatedToNearestBoundaryIfStraightElementEndpointCommand input = {input} ");

        _logger.Debug("{MethodName} is called {Arguments}", __methodName, sb.ToString());
        // The stopwatch starts after the entry log is written, so the reported time covers only
        // the wrapped call.
        var sw = System.Diagnostics.Stopwatch.StartNew();
        try {
            // The out parameter is passed straight through, so on a false result output is
            // whatever the wrapped handler left in it.
            bool result = __item1.TryHandle(input, out output);
            sw.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, result,
                sw.ElapsedMilliseconds);
            return result;
        }
        catch (Exception e) {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, e);
            // A bare throw keeps the original stack trace; no elapsed time is logged when the call
            // fails.
            throw;
        }
    }
}
