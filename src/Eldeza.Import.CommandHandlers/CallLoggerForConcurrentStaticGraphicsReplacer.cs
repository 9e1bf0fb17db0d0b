/*
 * Wraps an IConcurrentStaticGraphicsReplacer so that both of its void methods are logged in one
 * pattern. ReplaceMeshAndColor takes a graphics family, a mesh and a color.
 * ReplaceStaticWithStaticCompressible also takes a repository write access and a product. Each
 * method writes its arguments as one debug line, forwards the call unchanged to the wrapped
 * replacer, and logs the elapsed milliseconds on return. An exception is logged as a warning and
 * rethrown. The two methods share only the wrapped replacer and the logger.
 */
#nullable enable
namespace Eldeza.Import.CommandHandlers;

[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
[global::System.Diagnostics.DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentStaticGraphicsReplacer : global::Eldeza.Import.CommandHandlers.IConcurrentStaticGraphicsReplacer
{
  /// <summary>
  /// The wrapped replacer that both methods call; it is set once after a null check.
  /// </summary>
  private readonly global::Eldeza.Import.CommandHandlers.IConcurrentStaticGraphicsReplacer __item0;
  private readonly global::Prisarix.Common.Logging.ILogger _logger;
  internal CallLoggerForConcurrentStaticGraphicsReplacer(global::Eldeza.Import.CommandHandlers.IConcurrentStaticGraphicsReplacer __value, global::Prisarix.Common.Logging.ILogger logger)
  {
    // The guard checks run before the fields are assigned, so neither field can be left null by a
    // successful construction.
    global::Guard.ThrowIf.Argument.IsNull<global::Eldeza.Import.CommandHandlers.IConcurrentStaticGraphicsReplacer>(__value, nameof (__value));
    global::Guard.ThrowIf.Argument.IsNull<global::Prisarix.Common.Logging.ILogger>(logger, nameof (logger));
    this._logger = logger;
    this.__item0 = __value;
  }

  public void ReplaceMeshAndColor
  (
    #nullable disable
    global::Eldeza.ModelsRepository.PredefinedFamilies.ProductPredefinedFamily<global::Eldeza.ModelsRepository.BasicData.IStaticGraphicCompressible> graphics,
    global::Eldeza.Mesh.Mesh mesh,
    global::Eldeza.CommonValueObjects.Color color
    #nullable enable
  )
  {
    // The logged name comes from this constant, not from this wrapper's type name.
    const string methodName = "Eldeza.Import.CommandHandlers.ConcurrentStaticGraphicsReplacer.ReplaceMeshAndColor";
    System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
    // Each argument is rendered by ToString and followed by a space; a null mesh or family appears
    // as empty text.
    stringBuilder.Append($"Eldeza.ModelsRepository.PredefinedFamilies.ProductPredefinedFamily<Eldeza.ModelsRepository.BasicData.IStaticGraphicCompressible> graphics = {graphics} ");
    stringBuilder.Append($"Eldeza.Mesh.Mesh mesh = {mesh} ");
    stringBuilder.Append($"Eldeza.CommonValueObjects.Color color = {color} ");
    this._logger.Debug<string, string>("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
    System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
    try
    {
      // The mesh and color reach the replacer unchanged; since this method returns nothing, any
      // effect happens inside the replacer or on the objects passed in.
      this.__item0.ReplaceMeshAndColor(graphics, mesh, color);
      stopwatch.Stop();
      // Only the time is logged, truncated to whole milliseconds, so 3.2 ms shows as 3.
      this._logger.Debug<string, long>("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
    }
    catch (System.Exception ex)
    {
      // No timing is written on failure, and the bare throw keeps the stack trace.
      this._logger.Warning<string, System.Exception>("{MethodName} throws {@Exception}", methodName, ex);
      throw;
    }
  }

  /// <summary>
  /// Forwards a write access, a product, a mesh and a color to the replacer, with logging around
  /// the call.
  /// </summary>
  public void ReplaceStaticWithStaticCompressible
  (
    #nullable disable
    global::Eldeza.ModelsRepository.Connection.RepositoryWriteAccess access,
    global::Eldeza.ModelsRepository.Products.IProduct product,
    global::Eldeza.Mesh.Mesh mesh,
    global::Eldeza.CommonValueObjects.Color color
    #nullable enable
  )
  {
    const string methodName = "Eldeza.Import.CommandHandlers.ConcurrentStaticGraphicsReplacer.ReplaceStaticWithStaticCompressible";
    System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
    // The write access is logged through its ToString like the other arguments, and each part ends
    // with a space.
    stringBuilder.Append($"Eldeza.ModelsRepository.Connection.RepositoryWriteAccess access = {access} ");
    stringBuilder.Append($"Eldeza.ModelsRepository.Products.IProduct product = {product} ");
    stringBuilder.Append($"Eldeza.Mesh.Mesh mesh = {mesh} ");
    stringBuilder.Append($"Eldeza.CommonValueObjects.Color color = {color} ");
    this._logger.Debug<string, string>("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
    System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
    try
    {
      // The arguments are forwarded in the same order they were logged; the write access is passed
      // on as given.
      this.__item0.ReplaceStaticWithStaticCompressible(access, product, mesh, color);
      stopwatch.Stop();
      // The method has no return value, so this line records only the truncated whole-millisecond
      // time.
      this._logger.Debug<string, long>("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
    }
    catch (System.Exception ex)
    {
      // The exception is logged as a warning with no timing, then the bare throw rethrows it with
      // its original stack trace.
      this._logger.Warning<string, System.Exception>("{MethodName} throws {@Exception}", methodName, ex);
      throw;
    }
  }
}
