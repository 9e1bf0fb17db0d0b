/*
 * Wraps an IConcurrentIfcInstanceExporter so that each ExportAndGetCollapsedTransformation call is
 * logged. On entry it logs the five arguments as one debug string. It then times the forwarded
 * call with a stopwatch and logs the returned TransformationMatrix together with the elapsed
 * milliseconds. An exception is logged as a warning and rethrown unchanged. The matrix returned by
 * the wrapped exporter is handed back as is.
 */
#nullable enable
namespace Eldeza.Import.CommandHandlers;

[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
[global::System.Diagnostics.DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentIfcInstanceExporter : global::Eldeza.Import.CommandHandlers.IConcurrentIfcInstanceExporter
{
  /// <summary>
  /// The wrapped exporter; every call is forwarded to it with the same arguments.
  /// </summary>
  private readonly global::Eldeza.Import.CommandHandlers.IConcurrentIfcInstanceExporter __item0;
  private readonly global::Prisarix.Common.Logging.ILogger _logger;
  internal CallLoggerForConcurrentIfcInstanceExporter(global::Eldeza.Import.CommandHandlers.IConcurrentIfcInstanceExporter __value, global::Prisarix.Common.Logging.ILogger logger)
  {
    // Null checks run before assignment, so a wrapper never holds a null exporter or logger.
    global::Guard.ThrowIf.Argument.IsNull<global::Eldeza.Import.CommandHandlers.IConcurrentIfcInstanceExporter>(__value, nameof (__value));
    global::Guard.ThrowIf.Argument.IsNull<global::Prisarix.Common.Logging.ILogger>(logger, nameof (logger));
    this._logger = logger;
    this.__item0 = __value;
  }

  public global::Prisarix.Common.ValueObjects.Common.TransformationMatrix ExportAndGetCollapsedTransformation
  (
    #nullable disable
    global::Eldeza.ModelsRepository.Products.IReadOnlyProductInstance productInstance,
    global::Eldeza.ModelsRepository.BasicData.ISpaceGraphicModel spaceGraphicModel,
    global::Eldeza.Import.CommandHandlers.IfcExportTraverserContext parentContext,
    global::Eldeza.Import.CommandHandlers.IfcExportContext ifcExportContext,
    global::Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.IfcInstanceBuildingContext instanceBuildingContext
    #nullable enable
  )
  {
    // The logged name comes from this constant rather than from this type's name.
    const string methodName = "Eldeza.Import.CommandHandlers.ConcurrentIfcInstanceExporter.ExportAndGetCollapsedTransformation";
    System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
    // Each of the five arguments is written as its declared type, name and ToString text, followed
    // by a space; a null argument shows as empty text.
    stringBuilder.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProductInstance productInstance = {productInstance} ");
    stringBuilder.Append($"Eldeza.ModelsRepository.BasicData.ISpaceGraphicModel spaceGraphicModel = {spaceGraphicModel} ");
    stringBuilder.Append($"Eldeza.Import.CommandHandlers.IfcExportTraverserContext parentContext = {parentContext} ");
    stringBuilder.Append($"Eldeza.Import.CommandHandlers.IfcExportContext ifcExportContext = {ifcExportContext} ");
    stringBuilder.Append($"Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.IfcInstanceBuildingContext instanceBuildingContext = {instanceBuildingContext} ");
    this._logger.Debug<string, string>("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
    System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
    try
    {
      // The stopwatch started just above covers only this forwarded call, not the building of the
      // argument text.
      global::Prisarix.Common.ValueObjects.Common.TransformationMatrix transformationMatrix = this.__item0.ExportAndGetCollapsedTransformation(productInstance, spaceGraphicModel, parentContext, ifcExportContext, instanceBuildingContext);
      stopwatch.Stop();
      // The matrix is passed to the logger as a value; the text it produces depends on how the
      // logger formats a TransformationMatrix. The time is truncated, so 12.7 ms logs as 12.
      this._logger.Debug<string, global::Prisarix.Common.ValueObjects.Common.TransformationMatrix, long>("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, transformationMatrix, stopwatch.ElapsedMilliseconds);
      return transformationMatrix;
    }
    catch (System.Exception ex)
    {
      // No time is logged on this path; the exception goes out as a warning and the bare throw
      // keeps its stack trace.
      this._logger.Warning<string, System.Exception>("{MethodName} throws {@Exception}", methodName, ex);
      throw;
    }
  }
}
