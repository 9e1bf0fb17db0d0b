/*
 * Wraps a handler for ReplaceParametricGraphicCommand so that each TryHandle call is logged. It
 * logs the command at debug level, forwards the call through the generic handler interface, and
 * logs the boolean result with the elapsed milliseconds. A thrown exception is logged as a warning
 * and rethrown. The constructor casts the single object it receives to both the non-generic and
 * the generic interface. The handler's return value and EmptyOutput out value go back to the
 * caller unchanged.
 */
#nullable enable
namespace Eldeza.Import.CommandHandlers;

[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
[global::System.Diagnostics.DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentReplaceParametricGraphicCommandHandler : global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.EmptyOutput, global::Eldeza.Import.Commands.ReplaceParametricGraphicCommand>, global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler
{
  /// <summary>
  /// Holds the same object as __item1, typed as the non-generic handler interface.
  /// </summary>
  private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler __item0;
  private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.EmptyOutput, global::Eldeza.Import.Commands.ReplaceParametricGraphicCommand> __item1;
  private readonly global::Prisarix.Common.Logging.ILogger _logger;
  internal CallLoggerForConcurrentReplaceParametricGraphicCommandHandler(object __value, global::Prisarix.Common.Logging.ILogger logger)
  {
    global::Guard.ThrowIf.Argument.IsNull<object>(__value, nameof (__value));
    global::Guard.ThrowIf.Argument.IsNull<global::Prisarix.Common.Logging.ILogger>(logger, nameof (logger));
    this._logger = logger;
    // Both casts act on one object; if it lacks either interface, InvalidCastException ends
    // construction after the null checks.
    this.__item0 = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler) __value;
    this.__item1 = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.EmptyOutput, global::Eldeza.Import.Commands.ReplaceParametricGraphicCommand>) __value;
  }

  public bool TryHandle
  (
    #nullable disable
    global::Eldeza.Import.Commands.ReplaceParametricGraphicCommand input,
    #nullable enable
    [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Eldeza.RepositoryCommands.Base.EmptyOutput output
  )
  {
    // The logged name comes from this constant, not from this wrapper's type name.
    const string methodName = "Eldeza.Import.CommandHandlers.ConcurrentReplaceParametricGraphicCommandHandler.TryHandle";
    System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
    // Interpolation uses the command's ToString, and a null command shows as empty text.
    stringBuilder.Append($"Eldeza.Import.Commands.ReplaceParametricGraphicCommand input = {input} ");
    this._logger.Debug<string, string>("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
    System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
    try
    {
      // When the handler returns false, the output may be null, matching MaybeNullWhen(false).
      bool flag = this.__item1.TryHandle(input, out output);
      stopwatch.Stop();
      // The time is truncated to whole milliseconds, so a 5.8 ms call logs 5.
      this._logger.Debug<string, bool, long>("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, flag, stopwatch.ElapsedMilliseconds);
      return flag;
    }
    catch (System.Exception ex)
    {
      // The stopwatch result is not logged on failure; the bare throw keeps the original stack
      // trace.
      this._logger.Warning<string, System.Exception>("{MethodName} throws {@Exception}", methodName, ex);
      throw;
    }
  }
}
