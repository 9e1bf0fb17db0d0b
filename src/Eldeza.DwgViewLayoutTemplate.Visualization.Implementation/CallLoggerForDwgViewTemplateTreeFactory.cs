/*
 * Wraps another IDwgViewTemplateTreeFactory and logs every call made through it. Each method logs
 * its name and argument text at Debug level, then times the forwarded call with a Stopwatch. It
 * then logs the result with the elapsed milliseconds at Debug level. On any exception it logs a
 * Warning and rethrows the exception unchanged. The inner factory and the logger are set once in
 * the constructor and are the only state.
 */
namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation;

[System.Diagnostics.DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClassAttribute]
internal sealed class
  CallLoggerForDwgViewTemplateTreeFactory
  : global::Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.IDwgViewTemplateTreeFactory
{
  #region друзья

  /// <summary>
  /// The factory every call is forwarded to; results and exceptions come from it alone.
  /// </summary>
  private readonly global::Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.IDwgViewTemplateTreeFactory
    __item0;

  private readonly global::Prisarix.Common.Logging.ILogger _logger;

  internal
    CallLoggerForDwgViewTemplateTreeFactory(
      global::Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.IDwgViewTemplateTreeFactory
        __value,
      global::Prisarix.Common.Logging.ILogger logger)
  {
    // Both arguments go through Guard before any field is assigned, and the methods below never
    // test these fields for null.
    global::Guard.ThrowIf
      .Argument
      .IsNull<global::Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.IDwgViewTemplateTreeFactory>(
        __value,
        "__value");
    global::Guard.ThrowIf
      .Argument
      .IsNull<global::Prisarix.Common.Logging.ILogger>(logger, "logger");
    this._logger = logger;
    __item0 = __value; // friends
  }

  #endregion
  #region методы

  public
    global::Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.DwgViewTemplateRootTreeItem
    CreateRootItemSubtree(
      global::Eldeza.DwgViewLayoutTemplate.ViewDesignTemplate template)
  {
    // The logged name refers to DwgViewTemplateTreeFactory rather than to this wrapper, so log
    // entries read as calls on the inner type.
    const string MethodName =
      "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.DwgViewTemplateTreeFactory.CreateRootItemSubtree";

    // Interpolation uses each argument's ToString and renders null as empty text. For a template
    // whose ToString gives T1, the text ends in "template = T1 " with a trailing space.
    var arguments = new global::System.Text.StringBuilder();
    arguments.Append(
      $"Eldeza.DwgViewLayoutTemplate.ViewDesignTemplate template = {template} ");
    this._logger
      .Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());

    // Started after the call log, so the measured time covers only the inner call.
    var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();

    try
    {
      var result = this.__item0.CreateRootItemSubtree(
        template);

      // Stopped before the return log, so that log's own cost is excluded; on the exception path
      // the elapsed time is never logged.
      stopWatch.Stop();

      this._logger
        .Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopWatch.ElapsedMilliseconds);

      return result;
    }
    catch (global::System.Exception exception)
    {
      this._logger
        .Warning("{MethodName} throws {@Exception}", MethodName, exception);
      // A bare throw keeps the original stack trace, so callers see the same exception they would
      // get without the wrapper.
      throw;
    }
  }

  public
    global::Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.FamilyFilterTreeItemBase
    CreateNewFamilyFilterSubtree(
      global::Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.InstanceFilterTreeItem
        parent,
      global::Eldeza.ModelsRepository.BasicData.IFamilyFacadeData facadeData,
      global::Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.FilterRequirement
        filterRequirement)
  {
    const string MethodName =
      "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.DwgViewTemplateTreeFactory.CreateNewFamilyFilterSubtree";

    var arguments = new global::System.Text.StringBuilder();
    // Arguments are appended in declaration order, each followed by a space, giving one text with
    // parent, facadeData and filterRequirement.
    arguments.Append(
      $"Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.InstanceFilterTreeItem parent = {parent} ");
    arguments.Append(
      $"Eldeza.ModelsRepository.BasicData.IFamilyFacadeData facadeData = {facadeData} ");
    arguments.Append(
      $"Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.FilterRequirement filterRequirement = {filterRequirement} ");
    this._logger
      .Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());

    var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();

    try
    {
      var result = this.__item0.CreateNewFamilyFilterSubtree(
        parent,
        facadeData,
        filterRequirement);

      stopWatch.Stop();

      this._logger
        .Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopWatch.ElapsedMilliseconds);

      return result;
    }
    catch (global::System.Exception exception)
    {
      this._logger
        .Warning("{MethodName} throws {@Exception}", MethodName, exception);
      throw;
    }
  }

  #endregion
}
