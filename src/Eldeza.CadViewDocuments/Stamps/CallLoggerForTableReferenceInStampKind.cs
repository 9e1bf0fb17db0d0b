/*
 * Wraps a table-reference stamp kind and a table-reference view representation creator in logging
 * decorators that pass every member call through to the wrapped object unchanged. Before
 * delegating, each member logs at Debug the wrapped method's name and its argument values. After
 * the call it logs the return value and how many milliseconds the delegated call took. If the
 * wrapped call throws, the member logs a Warning with the exception and rethrows it, so callers
 * see exactly what the wrapped object does. The first class reaches one object through two
 * interface views and sends each member to the view that declares it; the second class holds a
 * single creator reference. Neither class keeps any state besides the wrapped object and the
 * logger, both fixed at construction.
 */
namespace Eldeza.CadViewDocuments.Stamps;

/// <summary>
/// Presents one object as both the non-generic ITableInStampKind and its generic form over
/// ITableReferenceInStamp and ITableReferenceInStampData. DebuggerStepThrough keeps the debugger
/// from stopping inside these wrapper bodies while stepping.
/// </summary>
[Eldeza.Interceptors.InterceptorProxyClassAttribute]

[System.Diagnostics.DebuggerStepThrough()]
internal sealed class CallLoggerForTableReferenceInStampKind :  Eldeza.CadViewDocuments.Stamps.ITableInStampKind , Eldeza.CadViewDocuments.Stamps.ITableInStampKind<Eldeza.ModelsRepository.BasicData.Documentation.ITableReferenceInStamp,Eldeza.ModelsRepository.DataCache.Documentation.ITableReferenceInStampData> {
  /// <summary>
  /// The wrapped object arrives as plain object so that one instance can fill both interface
  /// fields. It must implement both interfaces, or one of the casts below throws
  /// InvalidCastException and construction fails.
  /// </summary>
  internal CallLoggerForTableReferenceInStampKind(
    object __value, 
    Prisarix.Common.Logging.ILogger logger)
  {
    // Null is rejected before the casts because casting null succeeds and would leave both fields
    // null, deferring the failure to a NullReferenceException on the first forwarded call.
    Guard.ThrowIf.Argument.IsNull(__value);
    Guard.ThrowIf.Argument.IsNull(logger);
    _logger = logger;
    // Both fields end up referencing the same instance; they differ only in the interface type the
    // calls are made through.
    __item0 = (Eldeza.CadViewDocuments.Stamps.ITableInStampKind)__value;
    __item1 = (Eldeza.CadViewDocuments.Stamps.ITableInStampKind<Eldeza.ModelsRepository.BasicData.Documentation.ITableReferenceInStamp,Eldeza.ModelsRepository.DataCache.Documentation.ITableReferenceInStampData>)__value;
  }
  /// <summary>
  /// Target for the members this proxy routes through the non-generic interface, CreateCutJobReader
  /// and DataType.
  /// </summary>
  private readonly Eldeza.CadViewDocuments.Stamps.ITableInStampKind __item0;
  /// <summary>
  /// Target for ContentKeysOf and CreateCutter, whose signatures carry the table-reference data
  /// type and so go through the generic interface.
  /// </summary>
  private readonly Eldeza.CadViewDocuments.Stamps.ITableInStampKind<Eldeza.ModelsRepository.BasicData.Documentation.ITableReferenceInStamp,Eldeza.ModelsRepository.DataCache.Documentation.ITableReferenceInStampData> __item1;
  private readonly Prisarix.Common.Logging.ILogger _logger;
  /// <summary>
  /// Logs the four collaborators, forwards them in the same order to the non-generic view and
  /// returns its reader as is.
  /// </summary>
  public Eldeza.CadViewDocuments.Stamps.ITableInStampCutJobReader CreateCutJobReader(Eldeza.CadViewDocuments.Stamps.IConcurrentStampPartsProvider stampPartsProvider, Eldeza.CadViewDocuments.IConcurrentTableReferenceBlockPreparerFactory tableReferenceBlockPreparerFactory, Eldeza.CadViewDocuments.IConcurrentDocumentationRegisterBlockPreparerFactory documentationRegisterBlockPreparerFactory, Eldeza.CadViewDocuments.Stamps.IConcurrentTableInStampLayoutWriter layoutWriter) {
    // The logged name is that of the wrapped class TableReferenceInStampKind, not this proxy, so
    // log entries point to the real implementation.
    const string methodName = "Eldeza.CadViewDocuments.Stamps.TableReferenceInStampKind.CreateCutJobReader";
    var stringBuilder = new System.Text.StringBuilder();
    // Interpolation calls each argument's ToString and writes nothing for null. Each entry ends
    // with a space. The text is built before the logger call, so these ToString calls run even
    // when Debug output is filtered out.
    stringBuilder.Append($"Eldeza.CadViewDocuments.Stamps.IConcurrentStampPartsProvider stampPartsProvider = {stampPartsProvider} ");
    stringBuilder.Append($"Eldeza.CadViewDocuments.IConcurrentTableReferenceBlockPreparerFactory tableReferenceBlockPreparerFactory = {tableReferenceBlockPreparerFactory} ");
    stringBuilder.Append($"Eldeza.CadViewDocuments.IConcurrentDocumentationRegisterBlockPreparerFactory documentationRegisterBlockPreparerFactory = {documentationRegisterBlockPreparerFactory} ");
    stringBuilder.Append($"Eldeza.CadViewDocuments.Stamps.IConcurrentTableInStampLayoutWriter layoutWriter = {layoutWriter} ");
    _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
    // Timing starts after the entry log, so building the argument text is not counted; only the
    // delegated call is measured.
    var stopwatch = System.Diagnostics.Stopwatch.StartNew();
    try
    {
      var __result = __item0.CreateCutJobReader(stampPartsProvider, tableReferenceBlockPreparerFactory, documentationRegisterBlockPreparerFactory, layoutWriter);
      stopwatch.Stop();
      // ElapsedMilliseconds is a whole number, truncated, so a call taking 0.8 ms is logged as 0.
      _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
      return __result;
    }
    catch (System.Exception exception)
    {
      // On failure the stopwatch is left running and no elapsed time is logged. The @ prefix in
      // the template asks message-template loggers to capture the exception as a structured
      // object.
      _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
      // A bare throw rethrows the same exception with its original stack trace; the proxy neither
      // swallows nor replaces it.
      throw;
    }
  }
  /// <summary>
  /// Sent through the generic view, which declares this overload over ITableReferenceInStampData.
  /// Only the single tableData argument is logged.
  /// </summary>
  public Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.CadViewDocuments.Stamps.TableInStampContentKey> ContentKeysOf(Eldeza.ModelsRepository.DataCache.Documentation.ITableReferenceInStampData tableData) {
    const string methodName = "Eldeza.CadViewDocuments.Stamps.TableReferenceInStampKind.ContentKeysOf";
    var stringBuilder = new System.Text.StringBuilder();
    stringBuilder.Append($"Eldeza.ModelsRepository.DataCache.Documentation.ITableReferenceInStampData tableData = {tableData} ");
    _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
    var stopwatch = System.Diagnostics.Stopwatch.StartNew();
    try
    {
      var __result = __item1.ContentKeysOf(tableData);
      stopwatch.Stop();
      _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
      return __result;
    }
    catch (System.Exception exception)
    {
      _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
      throw;
    }
  }
  /// <summary>
  /// Takes the same collaborators as CreateCutJobReader but returns a cutter typed to
  /// table-reference data, so it is forwarded to the generic view.
  /// </summary>
  public Eldeza.CadViewDocuments.Stamps.ITableInStampDataCutter<Eldeza.ModelsRepository.DataCache.Documentation.ITableReferenceInStampData> CreateCutter(Eldeza.CadViewDocuments.Stamps.IConcurrentStampPartsProvider stampPartsProvider, Eldeza.CadViewDocuments.IConcurrentTableReferenceBlockPreparerFactory tableReferenceBlockPreparerFactory, Eldeza.CadViewDocuments.IConcurrentDocumentationRegisterBlockPreparerFactory documentationRegisterBlockPreparerFactory, Eldeza.CadViewDocuments.Stamps.IConcurrentTableInStampLayoutWriter layoutWriter) {
    const string methodName = "Eldeza.CadViewDocuments.Stamps.TableReferenceInStampKind.CreateCutter";
    var stringBuilder = new System.Text.StringBuilder();
    stringBuilder.Append($"Eldeza.CadViewDocuments.Stamps.IConcurrentStampPartsProvider stampPartsProvider = {stampPartsProvider} ");
    stringBuilder.Append($"Eldeza.CadViewDocuments.IConcurrentTableReferenceBlockPreparerFactory tableReferenceBlockPreparerFactory = {tableReferenceBlockPreparerFactory} ");
    stringBuilder.Append($"Eldeza.CadViewDocuments.IConcurrentDocumentationRegisterBlockPreparerFactory documentationRegisterBlockPreparerFactory = {documentationRegisterBlockPreparerFactory} ");
    stringBuilder.Append($"Eldeza.CadViewDocuments.Stamps.IConcurrentTableInStampLayoutWriter layoutWriter = {layoutWriter} ");
    _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
    var stopwatch = System.Diagnostics.Stopwatch.StartNew();
    try
    {
      var __result = __item1.CreateCutter(stampPartsProvider, tableReferenceBlockPreparerFactory, documentationRegisterBlockPreparerFactory, layoutWriter);
      stopwatch.Stop();
      _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
      return __result;
    }
    catch (System.Exception exception)
    {
      _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
      throw;
    }
  }
  /// <summary>
  /// The property getter is wrapped like a method and logged as get_DataType, the name .NET gives
  /// the accessor.
  /// </summary>
  public System.Type DataType {
    get {
    const string methodName = "Eldeza.CadViewDocuments.Stamps.TableReferenceInStampKind.get_DataType";
    // A getter has no arguments, so the builder stays empty and Arguments is logged as an empty
    // string.
    var stringBuilder = new System.Text.StringBuilder();
    _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
    var stopwatch = System.Diagnostics.Stopwatch.StartNew();
    try
    {
      var __result = __item0.DataType;
      stopwatch.Stop();
      _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
      return __result;
    }
    catch (System.Exception exception)
    {
      _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
      throw;
    }
    }
  }
}

/// <summary>
/// Decorator for a view representation creator. It receives the interface directly, so no cast is
/// needed and a wrong type is rejected at compile time.
/// </summary>
[Eldeza.Interceptors.InterceptorProxyClassAttribute]

[System.Diagnostics.DebuggerStepThrough()]
internal sealed class CallLoggerForTableReferenceInStampViewRepresentationCreator :  Eldeza.CadViewDocuments.IViewRepresentationCreator {
  internal CallLoggerForTableReferenceInStampViewRepresentationCreator(
    Eldeza.CadViewDocuments.IViewRepresentationCreator __value, 
    Prisarix.Common.Logging.ILogger logger)
  {
    // Both checks run before the fields are assigned, so a proxy never exists with a null target
    // or logger.
    Guard.ThrowIf.Argument.IsNull(__value);
    Guard.ThrowIf.Argument.IsNull(logger);
    _logger = logger;
    __item0 = __value;
  }
  private readonly Eldeza.CadViewDocuments.IViewRepresentationCreator __item0;
  private readonly Prisarix.Common.Logging.ILogger _logger;
  /// <summary>
  /// Logs all five arguments, then forwards them in the same order and returns the wrapped result
  /// untouched.
  /// </summary>
  public Eldeza.CadViewEntities.IViewRepresentation CreateViewRepresentation(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IDrawableObjectData> objectData, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.IDwgViewData> viewData, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductInstanceData>? parentProductInstanceData, Eldeza.CadViewDocuments.IConcurrentRepresentationFactory representationFactory, Eldeza.CadViewDocuments.RepresentationCreationContext creationContext) {
    const string methodName = "Eldeza.CadViewDocuments.Stamps.TableReferenceInStampViewRepresentationCreator.CreateViewRepresentation";
    var stringBuilder = new System.Text.StringBuilder();
    stringBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IDrawableObjectData> objectData = {objectData} ");
    stringBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.IDwgViewData> viewData = {viewData} ");
    // parentProductInstanceData is nullable. When it is null, the log shows nothing after its
    // equals sign.
    stringBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductInstanceData>? parentProductInstanceData = {parentProductInstanceData} ");
    stringBuilder.Append($"Eldeza.CadViewDocuments.IConcurrentRepresentationFactory representationFactory = {representationFactory} ");
    stringBuilder.Append($"Eldeza.CadViewDocuments.RepresentationCreationContext creationContext = {creationContext} ");
    _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
    var stopwatch = System.Diagnostics.Stopwatch.StartNew();
    try
    {
      var __result = __item0.CreateViewRepresentation(objectData, viewData, parentProductInstanceData, representationFactory, creationContext);
      stopwatch.Stop();
      _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
      return __result;
    }
    catch (System.Exception exception)
    {
      _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
      throw;
    }
  }
  /// <summary>
  /// Forwarded and logged like DataType. Each read of either property writes two Debug entries, so
  /// frequent reads add to log volume.
  /// </summary>
  public System.Type DocumentType {
    get {
    const string methodName = "Eldeza.CadViewDocuments.Stamps.TableReferenceInStampViewRepresentationCreator.get_DocumentType";
    var stringBuilder = new System.Text.StringBuilder();
    _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
    var stopwatch = System.Diagnostics.Stopwatch.StartNew();
    try
    {
      var __result = __item0.DocumentType;
      stopwatch.Stop();
      _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
      return __result;
    }
    catch (System.Exception exception)
    {
      _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
      throw;
    }
    }
  }
  /// <summary>
  /// Read through the single creator reference and timed in the same way; a throwing getter is
  /// logged as a Warning and rethrown.
  /// </summary>
  public System.Type DataType {
    get {
    const string methodName = "Eldeza.CadViewDocuments.Stamps.TableReferenceInStampViewRepresentationCreator.get_DataType";
    var stringBuilder = new System.Text.StringBuilder();
    _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
    var stopwatch = System.Diagnostics.Stopwatch.StartNew();
    try
    {
      var __result = __item0.DataType;
      stopwatch.Stop();
      _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
      return __result;
    }
    catch (System.Exception exception)
    {
      _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
      throw;
    }
    }
  }
}
