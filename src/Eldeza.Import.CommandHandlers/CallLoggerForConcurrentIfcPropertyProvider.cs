/*
 * Wraps an IConcurrentIfcPropertyProvider so that both of its methods are logged in the same way,
 * with each forwarding straight to the wrapped provider. Each method builds a debug line from its
 * arguments and starts a stopwatch. After the call it logs the returned value and the elapsed
 * milliseconds. Any exception is logged as a warning and rethrown. The two methods share only the
 * wrapped provider and the logger, and no state passes between calls.
 */
#nullable enable
namespace Eldeza.Import.CommandHandlers;

[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
[global::System.Diagnostics.DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentIfcPropertyProvider : global::Eldeza.Import.CommandHandlers.IConcurrentIfcPropertyProvider
{
  /// <summary>
  /// The wrapped provider, which both methods call; it is set once after a null check.
  /// </summary>
  private readonly global::Eldeza.Import.CommandHandlers.IConcurrentIfcPropertyProvider __item0;
  private readonly global::Prisarix.Common.Logging.ILogger _logger;
  internal CallLoggerForConcurrentIfcPropertyProvider(global::Eldeza.Import.CommandHandlers.IConcurrentIfcPropertyProvider __value, global::Prisarix.Common.Logging.ILogger logger)
  {
    global::Guard.ThrowIf.Argument.IsNull<global::Eldeza.Import.CommandHandlers.IConcurrentIfcPropertyProvider>(__value, nameof (__value));
    global::Guard.ThrowIf.Argument.IsNull<global::Prisarix.Common.Logging.ILogger>(logger, nameof (logger));
    this._logger = logger;
    this.__item0 = __value;
  }

  /// <summary>
  /// Forwards a property transfer object to the provider and returns the plain object value that
  /// the provider yields.
  /// </summary>
  public object GetPropertyValue
  (
    #nullable disable
    global::Eldeza.IfcImport.Primitives.PropertyDataTransferObject propertyDataTransferObject
    #nullable enable
  )
  {
    const string methodName = "Eldeza.Import.CommandHandlers.ConcurrentIfcPropertyProvider.GetPropertyValue";
    System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
    // The transfer object is rendered with its ToString; a null one appears as empty text.
    stringBuilder.Append($"Eldeza.IfcImport.Primitives.PropertyDataTransferObject propertyDataTransferObject = {propertyDataTransferObject} ");
    this._logger.Debug<string, string>("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
    System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
    try
    {
      // The result is typed object, so callers get back whatever runtime value the provider
      // returns, including null.
      object propertyValue = this.__item0.GetPropertyValue(propertyDataTransferObject);
      stopwatch.Stop();
      // A null result is still logged as the return value; the time is in whole milliseconds,
      // truncated.
      this._logger.Debug<string, object, long>("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, propertyValue, stopwatch.ElapsedMilliseconds);
      return propertyValue;
    }
    catch (System.Exception ex)
    {
      this._logger.Warning<string, System.Exception>("{MethodName} throws {@Exception}", methodName, ex);
      throw;
    }
  }

  /// <summary>
  /// Forwards a name, type definition id and value to the provider to obtain a property transfer
  /// object.
  /// </summary>
  public global::Eldeza.IfcImport.Primitives.PropertyDataTransferObject GetIfcProperty
  (
    #nullable disable
    string propertyName,
    global::Eldeza.ModelsRepository.DataProvider.TypeDefinitionId propertyTypeDefinitionId,
    object propertyValue
    #nullable enable
  )
  {
    const string methodName = "Eldeza.Import.CommandHandlers.ConcurrentIfcPropertyProvider.GetIfcProperty";
    System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
    // For propertyName "Height" and propertyValue 3, the three appends produce "string
    // propertyName = Height …propertyTypeDefinitionId = … object propertyValue = 3 ", ending with
    // a space.
    stringBuilder.Append($"string propertyName = {propertyName} ");
    stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.TypeDefinitionId propertyTypeDefinitionId = {propertyTypeDefinitionId} ");
    stringBuilder.Append($"object propertyValue = {propertyValue} ");
    this._logger.Debug<string, string>("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
    System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
    try
    {
      // The arguments are passed in the same order they were logged, and the provider's result is
      // returned unchanged.
      global::Eldeza.IfcImport.Primitives.PropertyDataTransferObject ifcProperty = this.__item0.GetIfcProperty(propertyName, propertyTypeDefinitionId, propertyValue);
      stopwatch.Stop();
      this._logger.Debug<string, global::Eldeza.IfcImport.Primitives.PropertyDataTransferObject, long>("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, ifcProperty, stopwatch.ElapsedMilliseconds);
      return ifcProperty;
    }
    catch (System.Exception ex)
    {
      // Only the exception is logged here, with no timing, and the bare throw keeps the original
      // stack trace.
      this._logger.Warning<string, System.Exception>("{MethodName} throws {@Exception}", methodName, ex);
      throw;
    }
  }
}
