/*
 * Wraps a handler for ImportConnectionPointsFromParametricGraphicCommand so that each TryHandle
 * call is logged. On entry it writes the command text at debug level, and on return it writes the
 * boolean result and the elapsed milliseconds. A throw is logged as a warning and rethrown. The
 * handler arrives as a plain object and is cast to both the non-generic and the generic interface.
 * Calls go through the generic one, and the EmptyOutput out value is passed back as the handler
 * set it.
 */
#nullable enable
namespace Eldeza.Import.CommandHandlers;

[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
[global::System.Diagnostics.DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentImportConnectionPointsFromParametricGraphicCommandHandler : global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.EmptyOutput, global::Eldeza.Import.Commands.ImportConnectionPointsFromParametricGraphicCommand>, global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler
{
  /// <summary>
  /// Holds the same object as __item1, seen through the non-generic interface that this class also
  /// declares.
  /// </summary>
  private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler __item0;
  private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.EmptyOutput, global::Eldeza.Import.Commands.ImportConnectionPointsFromParametricGraphicCommand> __item1;
  private readonly global::Prisarix.Common.Logging.ILogger _logger;
  internal CallLoggerForConcurrentImportConnectionPointsFromParametricGraphicCommandHandler(object __value, global::Prisarix.Common.Logging.ILogger logger)
  {
    global::Guard.ThrowIf.Argument.IsNull<object>(__value, nameof (__value));
    global::Guard.ThrowIf.Argument.IsNull<global::Prisarix.Common.Logging.ILogger>(logger, nameof (logger));
    this._logger = logger;
    // If the object passed in does not implement either interface, the cast throws
    // InvalidCastException after the null checks have passed.
    this.__item0 = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler) __value;
    this.__item1 = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.EmptyOutput, global::Eldeza.Import.Commands.ImportConnectionPointsFromParametricGraphicCommand>) __value;
  }

  public bool TryHandle
  (
    #nullable disable
    global::Eldeza.Import.Commands.ImportConnectionPointsFromParametricGraphicCommand input,
    #nullable enable
    [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Eldeza.RepositoryCommands.Base.EmptyOutput output
  )
  {
    // The logged name is this constant, not this wrapper's type name.
    const string methodName = "Eldeza.Import.CommandHandlers.ConcurrentImportConnectionPointsFromParametricGraphicCommandHandler.TryHandle";
    System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
    // A null command appears as empty text in the log line rather than causing a failure here.
    stringBuilder.Append($"Eldeza.Import.Commands.ImportConnectionPointsFromParametricGraphicCommand input = {input} ");
    this._logger.Debug<string, string>("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
    System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
    try
    {
      // When the handler returns false, the output may be null, as MaybeNullWhen(false) on the
      // parameter allows.
      bool flag = this.__item1.TryHandle(input, out output);
      stopwatch.Stop();
      // The time is truncated to whole milliseconds, so a 1.6 ms call logs 1.
      this._logger.Debug<string, bool, long>("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, flag, stopwatch.ElapsedMilliseconds);
      return flag;
    }
    catch (System.Exception ex)
    {
      // On a throw there is no timing line; the bare throw that follows keeps the stack trace
      // intact.
      this._logger.Warning<string, System.Exception>("{MethodName} throws {@Exception}", methodName, ex);
      throw;
    }
  }
}
