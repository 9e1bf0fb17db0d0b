/*
 * Wraps a handler for ReplaceGraphicWithImportedCommand so that each TryHandle call is logged. It
 * writes the command text at debug level before the call. After the call it writes the boolean
 * result and the elapsed milliseconds. Any exception is written as a warning before it is
 * rethrown. The handler is received as a plain object and cast once to the non-generic and the
 * generic handler interfaces. Only the generic interface is called, and its EmptyOutput out value
 * passes straight back to the caller.
 */
#nullable enable
namespace Eldeza.Import.CommandHandlers;

[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
[global::System.Diagnostics.DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentReplaceGraphicWithImportedCommandHandler : global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.EmptyOutput, global::Eldeza.Import.Commands.ReplaceGraphicWithImportedCommand>, global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler
{
  /// <summary>
  /// Holds the same object as __item1, typed as the non-generic interface that this class also
  /// declares.
  /// </summary>
  private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler __item0;
  private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.EmptyOutput, global::Eldeza.Import.Commands.ReplaceGraphicWithImportedCommand> __item1;
  private readonly global::Prisarix.Common.Logging.ILogger _logger;
  internal CallLoggerForConcurrentReplaceGraphicWithImportedCommandHandler(object __value, global::Prisarix.Common.Logging.ILogger logger)
  {
    global::Guard.ThrowIf.Argument.IsNull<object>(__value, nameof (__value));
    global::Guard.ThrowIf.Argument.IsNull<global::Prisarix.Common.Logging.ILogger>(logger, nameof (logger));
    this._logger = logger;
    // An object that implements neither interface makes this cast throw InvalidCastException,
    // after the null checks have passed.
    this.__item0 = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler) __value;
    this.__item1 = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.EmptyOutput, global::Eldeza.Import.Commands.ReplaceGraphicWithImportedCommand>) __value;
  }

  public bool TryHandle
  (
    #nullable disable
    global::Eldeza.Import.Commands.ReplaceGraphicWithImportedCommand input,
    #nullable enable
    [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Eldeza.RepositoryCommands.Base.EmptyOutput output
  )
  {
    // The logged name is this constant rather than this wrapper's type name.
    const string methodName = "Eldeza.Import.CommandHandlers.ConcurrentReplaceGraphicWithImportedCommandHandler.TryHandle";
    System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
    // The command appears through its ToString, and a null command appears as empty text.
    stringBuilder.Append($"Eldeza.Import.Commands.ReplaceGraphicWithImportedCommand input = {input} ");
    this._logger.Debug<string, string>("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
    System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
    try
    {
      // If the handler returns false, the output may be null, as MaybeNullWhen(false) allows.
      bool flag = this.__item1.TryHandle(input, out output);
      stopwatch.Stop();
      // The time is logged in truncated whole milliseconds, so 0.4 ms shows as 0.
      this._logger.Debug<string, bool, long>("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, flag, stopwatch.ElapsedMilliseconds);
      return flag;
    }
    catch (System.Exception ex)
    {
      // There is no timing line on this path; the bare throw keeps the stack trace.
      this._logger.Warning<string, System.Exception>("{MethodName} throws {@Exception}", methodName, ex);
      throw;
    }
  }
}
