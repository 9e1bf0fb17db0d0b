/*
 * Wraps an IConcurrentInstanceIdIfcPropertySetter so that each SetInstanceIdProperty call is
 * logged. It writes one debug line with the instance id and the builder. It then calls the wrapped
 * setter and logs the elapsed milliseconds when the call returns. An exception is logged as a
 * warning and rethrown unchanged.
 */
#nullable enable
namespace Eldeza.Import.CommandHandlers;

[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
[global::System.Diagnostics.DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentInstanceIdIfcPropertySetter : global::Eldeza.Import.CommandHandlers.IConcurrentInstanceIdIfcPropertySetter
{
  /// <summary>
  /// The wrapped setter; it is set once after a null check, and every call goes to it.
  /// </summary>
  private readonly global::Eldeza.Import.CommandHandlers.IConcurrentInstanceIdIfcPropertySetter __item0;
  private readonly global::Prisarix.Common.Logging.ILogger _logger;
  internal CallLoggerForConcurrentInstanceIdIfcPropertySetter(global::Eldeza.Import.CommandHandlers.IConcurrentInstanceIdIfcPropertySetter __value, global::Prisarix.Common.Logging.ILogger logger)
  {
    global::Guard.ThrowIf.Argument.IsNull<global::Eldeza.Import.CommandHandlers.IConcurrentInstanceIdIfcPropertySetter>(__value, nameof (__value));
    global::Guard.ThrowIf.Argument.IsNull<global::Prisarix.Common.Logging.ILogger>(logger, nameof (logger));
    this._logger = logger;
    this.__item0 = __value;
  }

  public void SetInstanceIdProperty
  (
    #nullable disable
    global::Eldeza.ModelsRepository.DataProvider.ProductInstanceId instanceId,
    global::Eldeza.Import.CommandHandlers.ObjectInstanceDataTransferObjectBuilder objectInstanceBuilder
    #nullable enable
  )
  {
    // The logged name comes from this constant, not from this wrapper's type name.
    const string methodName = "Eldeza.Import.CommandHandlers.ConcurrentInstanceIdIfcPropertySetter.SetInstanceIdProperty";
    System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
    // Both arguments are rendered through ToString, each followed by a space; a null builder shows
    // as empty text.
    stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.ProductInstanceId instanceId = {instanceId} ");
    stringBuilder.Append($"Eldeza.Import.CommandHandlers.ObjectInstanceDataTransferObjectBuilder objectInstanceBuilder = {objectInstanceBuilder} ");
    this._logger.Debug<string, string>("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
    System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
    try
    {
      // The builder is passed on as the same reference, so whatever the setter does to it is seen
      // by the caller.
      this.__item0.SetInstanceIdProperty(instanceId, objectInstanceBuilder);
      stopwatch.Stop();
      // The method returns nothing, so only the truncated whole-millisecond time is logged.
      this._logger.Debug<string, long>("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
    }
    catch (System.Exception ex)
    {
      // Timing is skipped on failure, and the bare throw keeps the original stack trace.
      this._logger.Warning<string, System.Exception>("{MethodName} throws {@Exception}", methodName, ex);
      throw;
    }
  }
}
