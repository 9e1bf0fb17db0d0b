/*
 * Wraps an IConcurrentProductInstanceIfcExporter so that each Export call is logged. The arguments
 * are the product instance, a pre-order traversal result builder, the parent traverser context and
 * the export context. It writes these as one debug line, times the forwarded call, and logs the
 * returned PreOrderTraverseFlowControllerResult with the elapsed milliseconds. The wrapped
 * exporter's result, including the traverser context type it carries, is returned to the caller as
 * is. Exceptions are logged as warnings and rethrown.
 */
#nullable enable
namespace Eldeza.Import.CommandHandlers;

[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
[global::System.Diagnostics.DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentProductInstanceIfcExporter : global::Eldeza.Import.CommandHandlers.IConcurrentProductInstanceIfcExporter
{
  /// <summary>
  /// The wrapped exporter; it is set once, after both constructor arguments pass the null check.
  /// </summary>
  private readonly global::Eldeza.Import.CommandHandlers.IConcurrentProductInstanceIfcExporter __item0;
  private readonly global::Prisarix.Common.Logging.ILogger _logger;
  internal CallLoggerForConcurrentProductInstanceIfcExporter(global::Eldeza.Import.CommandHandlers.IConcurrentProductInstanceIfcExporter __value, global::Prisarix.Common.Logging.ILogger logger)
  {
    // The guard checks run before assignment, so a null exporter or logger stops construction
    // before any field is set.
    global::Guard.ThrowIf.Argument.IsNull<global::Eldeza.Import.CommandHandlers.IConcurrentProductInstanceIfcExporter>(__value, nameof (__value));
    global::Guard.ThrowIf.Argument.IsNull<global::Prisarix.Common.Logging.ILogger>(logger, nameof (logger));
    this._logger = logger;
    this.__item0 = __value;
  }

  public global::Eldeza.ModelsRepository.Products.PreOrderTraverseFlowControllerResult<global::Eldeza.Import.CommandHandlers.IfcExportTraverserContext> Export
  (
    #nullable disable
    global::Eldeza.ModelsRepository.Products.IReadOnlyProductInstance productInstance,
    global::Eldeza.ModelsRepository.Products.PreOrderTraverseFlowControllerResultBuilder<global::Eldeza.Import.CommandHandlers.IfcExportTraverserContext> builder,
    global::Eldeza.Import.CommandHandlers.IfcExportTraverserContext parentContext,
    global::Eldeza.Import.CommandHandlers.IfcExportContext exportContext
    #nullable enable
  )
  {
    // The logged name comes from this constant, not from this wrapper's own type name.
    const string methodName = "Eldeza.Import.CommandHandlers.ConcurrentProductInstanceIfcExporter.Export";
    System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
    stringBuilder.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProductInstance productInstance = {productInstance} ");
    // The builder is logged by its ToString text under its full generic type name; a null builder
    // prints as empty text.
    stringBuilder.Append($"Eldeza.ModelsRepository.Products.PreOrderTraverseFlowControllerResultBuilder<Eldeza.Import.CommandHandlers.IfcExportTraverserContext> builder = {builder} ");
    stringBuilder.Append($"Eldeza.Import.CommandHandlers.IfcExportTraverserContext parentContext = {parentContext} ");
    stringBuilder.Append($"Eldeza.Import.CommandHandlers.IfcExportContext exportContext = {exportContext} ");
    this._logger.Debug<string, string>("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
    System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
    try
    {
      // The same builder and contexts go to the wrapped exporter, so any state it writes into them
      // is shared with the caller.
      global::Eldeza.ModelsRepository.Products.PreOrderTraverseFlowControllerResult<global::Eldeza.Import.CommandHandlers.IfcExportTraverserContext> flowControllerResult = this.__item0.Export(productInstance, builder, parentContext, exportContext);
      stopwatch.Stop();
      // The result is handed to the logger as a value, and its text depends on how the logger
      // formats it. The time is truncated, so 2.99 ms logs 2.
      this._logger.Debug<string, global::Eldeza.ModelsRepository.Products.PreOrderTraverseFlowControllerResult<global::Eldeza.Import.CommandHandlers.IfcExportTraverserContext>, long>("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, flowControllerResult, stopwatch.ElapsedMilliseconds);
      return flowControllerResult;
    }
    catch (System.Exception ex)
    {
      // On a throw no timing is logged, and the bare throw keeps the exception's original stack
      // trace.
      this._logger.Warning<string, System.Exception>("{MethodName} throws {@Exception}", methodName, ex);
      throw;
    }
  }
}
