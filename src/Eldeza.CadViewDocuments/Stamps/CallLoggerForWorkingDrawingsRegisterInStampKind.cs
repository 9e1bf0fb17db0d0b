/*
 * Wraps a working-drawings-register stamp kind and a matching view representation creator in
 * logging decorators that pass each call through unchanged. Before delegating, every member logs
 * at Debug the wrapped method's name and the text of its arguments. Afterwards it logs the result
 * and the milliseconds the delegated call took. An exception from the wrapped object is logged as
 * a Warning and rethrown as is, so behaviour seen by callers stays that of the wrapped object. The
 * kind decorator reaches one object through its non-generic and generic interfaces, while the
 * creator decorator holds a single interface reference.
 */
namespace Eldeza.CadViewDocuments.Stamps;

/// <summary>
/// Exposes one object as the non-generic ITableInStampKind and as its generic form closed over
/// IWorkingDrawingsRegisterInStamp and IWorkingDrawingsRegisterInStampData. Every member forwards,
/// with nothing cached between calls.
/// </summary>
[Eldeza.Interceptors.InterceptorProxyClassAttribute]

[System.Diagnostics.DebuggerStepThrough()]
internal sealed class CallLoggerForWorkingDrawingsRegisterInStampKind :  Eldeza.CadViewDocuments.Stamps.ITableInStampKind , Eldeza.CadViewDocuments.Stamps.ITableInStampKind<Eldeza.ModelsRepository.BasicData.Documentation.IWorkingDrawingsRegisterInStamp,Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterInStampData> {
  /// <summary>
  /// The parameter is typed object so one instance can back both interface fields. An argument
  /// lacking either interface makes the matching cast throw InvalidCastException, which aborts
  /// construction.
  /// </summary>
  internal CallLoggerForWorkingDrawingsRegisterInStampKind(
    object __value, 
    Prisarix.Common.Logging.ILogger logger)
  {
    // Null must be caught here because casting null would succeed silently and leave both fields
    // null until the first forwarded call failed.
    Guard.ThrowIf.Argument.IsNull(__value);
    Guard.ThrowIf.Argument.IsNull(logger);
    _logger = logger;
    // Both casts target the same instance, so the two fields always refer to one object.
    __item0 = (Eldeza.CadViewDocuments.Stamps.ITableInStampKind)__value;
    __item1 = (Eldeza.CadViewDocuments.Stamps.ITableInStampKind<Eldeza.ModelsRepository.BasicData.Documentation.IWorkingDrawingsRegisterInStamp,Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterInStampData>)__value;
  }
  /// <summary>
  /// Target for CreateCutJobReader and DataType, the members routed through the non-generic
  /// interface.
  /// </summary>
  private readonly Eldeza.CadViewDocuments.Stamps.ITableInStampKind __item0;
  /// <summary>
  /// Target for ContentKeysOf and CreateCutter, whose types name the working-drawings-register
  /// data.
  /// </summary>
  private readonly Eldeza.CadViewDocuments.Stamps.ITableInStampKind<Eldeza.ModelsRepository.BasicData.Documentation.IWorkingDrawingsRegisterInStamp,Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterInStampData> __item1;
  private readonly Prisarix.Common.Logging.ILogger _logger;
  /// <summary>
  /// Logs its four collaborators and forwards them unchanged to the non-generic view, returning the
  /// reader it produces.
  /// </summary>
  public Eldeza.CadViewDocuments.Stamps.ITableInStampCutJobReader CreateCutJobReader(Eldeza.CadViewDocuments.Stamps.IConcurrentStampPartsProvider stampPartsProvider, Eldeza.CadViewDocuments.IConcurrentTableReferenceBlockPreparerFactory tableReferenceBlockPreparerFactory, Eldeza.CadViewDocuments.IConcurrentDocumentationRegisterBlockPreparerFactory documentationRegisterBlockPreparerFactory, Eldeza.CadViewDocuments.Stamps.IConcurrentTableInStampLayoutWriter layoutWriter) {
    // Names WorkingDrawingsRegisterInStampKind, the wrapped class, so searching the log for that
    // name also finds calls made through this proxy.
    const string methodName = "Eldeza.CadViewDocuments.Stamps.WorkingDrawingsRegisterInStampKind.CreateCutJobReader";
    var stringBuilder = new System.Text.StringBuilder();
    // Each parameter is written as its type, name, equals sign and interpolated value, then a
    // space. For example, two arguments x and y give "A a = x B b = y ", with a trailing space. A
    // null value contributes nothing after the equals sign.
    stringBuilder.Append($"Eldeza.CadViewDocuments.Stamps.IConcurrentStampPartsProvider stampPartsProvider = {stampPartsProvider} ");
    stringBuilder.Append($"Eldeza.CadViewDocuments.IConcurrentTableReferenceBlockPreparerFactory tableReferenceBlockPreparerFactory = {tableReferenceBlockPreparerFactory} ");
    stringBuilder.Append($"Eldeza.CadViewDocuments.IConcurrentDocumentationRegisterBlockPreparerFactory documentationRegisterBlockPreparerFactory = {documentationRegisterBlockPreparerFactory} ");
    stringBuilder.Append($"Eldeza.CadViewDocuments.Stamps.IConcurrentTableInStampLayoutWriter layoutWriter = {layoutWriter} ");
    _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
    // Started only after the entry log, so the measured time excludes building the argument text
    // and writing the entry.
    var stopwatch = System.Diagnostics.Stopwatch.StartNew();
    try
    {
      var __result = __item0.CreateCutJobReader(stampPartsProvider, tableReferenceBlockPreparerFactory, documentationRegisterBlockPreparerFactory, layoutWriter);
      stopwatch.Stop();
      // The result is handed to the logger as an object. How it appears in the output is up to the
      // logger, not this proxy.
      _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
      return __result;
    }
    catch (System.Exception exception)
    {
      // The Warning level keeps failures visible when Debug entries are filtered out. No elapsed
      // time is recorded for a failed call.
      _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
      // Rethrows the original exception object with its stack trace intact.
      throw;
    }
  }
  /// <summary>
  /// Logs the single tableData argument and forwards it to the generic view, which declares this
  /// overload over working-drawings-register data.
  /// </summary>
  public Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.CadViewDocuments.Stamps.TableInStampContentKey> ContentKeysOf(Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterInStampData tableData) {
    const string methodName = "Eldeza.CadViewDocuments.Stamps.WorkingDrawingsRegisterInStampKind.ContentKeysOf";
    var stringBuilder = new System.Text.StringBuilder();
    stringBuilder.Append($"Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterInStampData tableData = {tableData} ");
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
  /// Returns a cutter typed to IWorkingDrawingsRegisterInStampData, so it is forwarded through the
  /// generic view. The four collaborators pass through in their original order.
  /// </summary>
  public Eldeza.CadViewDocuments.Stamps.ITableInStampDataCutter<Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterInStampData> CreateCutter(Eldeza.CadViewDocuments.Stamps.IConcurrentStampPartsProvider stampPartsProvider, Eldeza.CadViewDocuments.IConcurrentTableReferenceBlockPreparerFactory tableReferenceBlockPreparerFactory, Eldeza.CadViewDocuments.IConcurrentDocumentationRegisterBlockPreparerFactory documentationRegisterBlockPreparerFactory, Eldeza.CadViewDocuments.Stamps.IConcurrentTableInStampLayoutWriter layoutWriter) {
    const string methodName = "Eldeza.CadViewDocuments.Stamps.WorkingDrawingsRegisterInStampKind.CreateCutter";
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
  /// Read through the non-generic view. Each read yields an entry line and an exit line at Debug
  /// under get_DataType.
  /// </summary>
  public System.Type DataType {
    get {
    const string methodName = "Eldeza.CadViewDocuments.Stamps.WorkingDrawingsRegisterInStampKind.get_DataType";
    // A getter has no parameters, so the empty builder logs Arguments as an empty string.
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
/// Implements IViewRepresentationCreator from the Stamps namespace, a different type from
/// Eldeza.CadViewDocuments.IViewRepresentationCreator, so only objects of the Stamps interface can
/// be wrapped.
/// </summary>
[Eldeza.Interceptors.InterceptorProxyClassAttribute]

[System.Diagnostics.DebuggerStepThrough()]
internal sealed class CallLoggerForWorkingDrawingsRegisterInStampViewRepresentationCreator :  Eldeza.CadViewDocuments.Stamps.IViewRepresentationCreator {
  /// <summary>
  /// The typed parameter needs no cast, so the only construction failures are the null checks
  /// below.
  /// </summary>
  internal CallLoggerForWorkingDrawingsRegisterInStampViewRepresentationCreator(
    Eldeza.CadViewDocuments.Stamps.IViewRepresentationCreator __value, 
    Prisarix.Common.Logging.ILogger logger)
  {
    Guard.ThrowIf.Argument.IsNull(__value);
    Guard.ThrowIf.Argument.IsNull(logger);
    _logger = logger;
    __item0 = __value;
  }
  private readonly Eldeza.CadViewDocuments.Stamps.IViewRepresentationCreator __item0;
  private readonly Prisarix.Common.Logging.ILogger _logger;
  /// <summary>
  /// Forwards all five arguments in the same order and returns the wrapped result untouched.
  /// </summary>
  public Eldeza.CadViewEntities.IViewRepresentation CreateViewRepresentation(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IDrawableObjectData> objectData, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.IDwgViewData> viewData, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductInstanceData>? parentProductInstanceData, Eldeza.CadViewDocuments.IConcurrentRepresentationFactory representationFactory, Eldeza.CadViewDocuments.RepresentationCreationContext creationContext) {
    const string methodName = "Eldeza.CadViewDocuments.Stamps.WorkingDrawingsRegisterInStampViewRepresentationCreator.CreateViewRepresentation";
    var stringBuilder = new System.Text.StringBuilder();
    stringBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IDrawableObjectData> objectData = {objectData} ");
    stringBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.IDwgViewData> viewData = {viewData} ");
    // The parent entry may be null, in which case interpolation leaves nothing after the equals
    // sign.
    stringBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductInstanceData>? parentProductInstanceData = {parentProductInstanceData} ");
    stringBuilder.Append($"Eldeza.CadViewDocuments.IConcurrentRepresentationFactory representationFactory = {representationFactory} ");
    stringBuilder.Append($"Eldeza.CadViewDocuments.RepresentationCreationContext creationContext = {creationContext} ");
    _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
    // The measured span covers only the delegated CreateViewRepresentation call.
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
  /// Wrapped like a method call: an entry log with empty arguments, a timed read, then an exit log
  /// with the value and elapsed milliseconds.
  /// </summary>
  public System.Type DocumentType {
    get {
    const string methodName = "Eldeza.CadViewDocuments.Stamps.WorkingDrawingsRegisterInStampViewRepresentationCreator.get_DocumentType";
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
  /// Forwarded through the single creator reference and logged under get_DataType.
  /// </summary>
  public System.Type DataType {
    get {
    const string methodName = "Eldeza.CadViewDocuments.Stamps.WorkingDrawingsRegisterInStampViewRepresentationCreator.get_DataType";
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
      // As in every member here, a failed read is logged without elapsed time before the exception
      // is rethrown.
      _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
      throw;
    }
    }
  }
}
