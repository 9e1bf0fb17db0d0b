/*
 * Wraps an IConcurrentIfcGraphicExporter so that each MergeGraphicIntoParent call is logged around
 * a direct forward to the wrapped exporter. First it writes one debug line with all four
 * arguments. After the call returns it writes one debug line with the elapsed time. If the call
 * throws, it writes a warning carrying the exception and rethrows it.
 */
#nullable enable
namespace Eldeza.Import.CommandHandlers;

[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
[global::System.Diagnostics.DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentIfcGraphicExporter : global::Eldeza.Import.CommandHandlers.IConcurrentIfcGraphicExporter
{
  /// <summary>
  /// The wrapped exporter that receives every call; it is set once and checked for null in the
  /// constructor.
  /// </summary>
  private readonly global::Eldeza.Import.CommandHandlers.IConcurrentIfcGraphicExporter __item0;
  private readonly global::Prisarix.Common.Logging.ILogger _logger;
  internal CallLoggerForConcurrentIfcGraphicExporter(global::Eldeza.Import.CommandHandlers.IConcurrentIfcGraphicExporter __value, global::Prisarix.Common.Logging.ILogger logger)
  {
    // Both arguments are checked by the guard before any field is assigned.
    global::Guard.ThrowIf.Argument.IsNull<global::Eldeza.Import.CommandHandlers.IConcurrentIfcGraphicExporter>(__value, nameof (__value));
    global::Guard.ThrowIf.Argument.IsNull<global::Prisarix.Common.Logging.ILogger>(logger, nameof (logger));
    this._logger = logger;
    this.__item0 = __value;
  }

  public void MergeGraphicIntoParent
  (
    #nullable disable
    global::Eldeza.ModelsRepository.Products.IReadOnlyProductInstance graphicInstance,
    global::Eldeza.ModelsRepository.BasicData.ISpaceGraphicModel spaceGraphicModel,
    global::Eldeza.Import.CommandHandlers.IfcExportTraverserContext parentContext,
    global::Eldeza.Import.CommandHandlers.IfcExportContext ifcExportContext
    #nullable enable
  )
  {
    // The logged name comes from this constant, not from this wrapper's type name.
    const string methodName = "Eldeza.Import.CommandHandlers.ConcurrentIfcGraphicExporter.MergeGraphicIntoParent";
    System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
    // Each argument is rendered through its ToString and followed by a space, so the four parts
    // form one line that ends in a space.
    stringBuilder.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProductInstance graphicInstance = {graphicInstance} ");
    stringBuilder.Append($"Eldeza.ModelsRepository.BasicData.ISpaceGraphicModel spaceGraphicModel = {spaceGraphicModel} ");
    stringBuilder.Append($"Eldeza.Import.CommandHandlers.IfcExportTraverserContext parentContext = {parentContext} ");
    stringBuilder.Append($"Eldeza.Import.CommandHandlers.IfcExportContext ifcExportContext = {ifcExportContext} ");
    this._logger.Debug<string, string>("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
    System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
    try
    {
      // The arguments reach the wrapped exporter unchanged, and any changes it makes to the
      // contexts are visible to the caller.
      this.__item0.MergeGraphicIntoParent(graphicInstance, spaceGraphicModel, parentContext, ifcExportContext);
      stopwatch.Stop();
      // The method returns nothing, so this line carries only the truncated whole-millisecond
      // time.
      this._logger.Debug<string, long>("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
    }
    catch (System.Exception ex)
    {
      // Timing is not logged on failure; the bare throw that follows keeps the original stack
      // trace.
      this._logger.Warning<string, System.Exception>("{MethodName} throws {@Exception}", methodName, ex);
      throw;
    }
  }
}
