/*
 * Wraps a handler for GetProductInstancesToExportCommand so that each TryHandle call is logged. On
 * entry it logs the argument text at debug level. On return it logs the boolean result and the
 * elapsed milliseconds at debug level. If the call throws, it logs a warning with the exception
 * and then rethrows it. The constructor takes the handler as a plain object and casts it once to
 * both the non-generic and the generic handler interface. TryHandle forwards only through the
 * generic interface, so the wrapped handler's result and output reach the caller unchanged.
 */
#nullable enable
namespace Eldeza.Import.CommandHandlers;

[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
[global::System.Diagnostics.DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentGetProductInstancesToExportCommandHandler : global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.Import.Commands.ProductInstancesToExport, global::Eldeza.Import.Commands.GetProductInstancesToExportCommand>, global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler
{
  /// <summary>
  /// Holds the same object as __item1, typed as the non-generic handler interface that this class
  /// also implements.
  /// </summary>
  private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler __item0;
  private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.Import.Commands.ProductInstancesToExport, global::Eldeza.Import.Commands.GetProductInstancesToExportCommand> __item1;
  private readonly global::Prisarix.Common.Logging.ILogger _logger;
  internal CallLoggerForConcurrentGetProductInstancesToExportCommandHandler(object __value, global::Prisarix.Common.Logging.ILogger logger)
  {
    global::Guard.ThrowIf.Argument.IsNull<object>(__value, nameof (__value));
    global::Guard.ThrowIf.Argument.IsNull<global::Prisarix.Common.Logging.ILogger>(logger, nameof (logger));
    this._logger = logger;
    // Both casts apply to the one object passed in; if it lacks either interface, the cast throws
    // InvalidCastException and construction fails.
    this.__item0 = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler) __value;
    this.__item1 = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.Import.Commands.ProductInstancesToExport, global::Eldeza.Import.Commands.GetProductInstancesToExportCommand>) __value;
  }

  public bool TryHandle
  (
    #nullable disable
    global::Eldeza.Import.Commands.GetProductInstancesToExportCommand input,
    #nullable enable
    [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Eldeza.Import.Commands.ProductInstancesToExport output
  )
  {
    // The logged name comes from this constant, not from this wrapper's own type name.
    const string methodName = "Eldeza.Import.CommandHandlers.ConcurrentGetProductInstancesToExportCommandHandler.TryHandle";
    System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
    // Interpolation calls the command's ToString, and a null input appears as empty text rather
    // than throwing.
    stringBuilder.Append($"Eldeza.Import.Commands.GetProductInstancesToExportCommand input = {input} ");
    this._logger.Debug<string, string>("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
    System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
    try
    {
      // The out value is passed straight through; when the wrapped handler returns false it may be
      // null, as MaybeNullWhen(false) allows.
      bool flag = this.__item1.TryHandle(input, out output);
      stopwatch.Stop();
      // ElapsedMilliseconds is truncated to whole milliseconds, so a 0.9 ms call logs 0.
      this._logger.Debug<string, bool, long>("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, flag, stopwatch.ElapsedMilliseconds);
      return flag;
    }
    catch (System.Exception ex)
    {
      // On a throw the stopwatch keeps running and no timing line is written.
      this._logger.Warning<string, System.Exception>("{MethodName} throws {@Exception}", methodName, ex);
      // The bare throw rethrows the same exception with its original stack trace.
      throw;
    }
  }
}
