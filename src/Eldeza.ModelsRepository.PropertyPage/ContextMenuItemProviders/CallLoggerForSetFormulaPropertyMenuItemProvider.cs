/*
 * Wraps an IContextMenuItemProvider so that each of its members is logged at debug level on entry
 * and on return, with the rendered arguments, the result and the elapsed time in whole
 * milliseconds. The call itself is passed to the inner provider, and its result or exception
 * reaches the caller unchanged. Exceptions are additionally logged as warnings before being
 * rethrown.
 */
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.PropertyPage.Interfaces;
using Prisarix.Common.Logging;
using System.Collections.Generic;
using Prisarix.Common.Guard;
using System.Text;
using System.Threading.Tasks;
using System;

namespace Eldeza.ModelsRepository.PropertyPage.ContextMenuItemProviders
{
  /// <summary>
  /// DebuggerStepThrough keeps stepping from stopping in this logging layer, carrying it on into
  /// the inner provider's code.
  /// </summary>
  [System.Diagnostics.DebuggerStepThrough]
  [InterceptorProxyClass]
  internal sealed class CallLoggerForSetFormulaPropertyMenuItemProvider : IContextMenuItemProvider
  {
    /// <summary>
    /// The wrapped provider, the source of every result this class returns.
    /// </summary>
    private readonly IContextMenuItemProvider _value;
    private readonly ILogger _logger;

    /// <summary>
    /// The guard checks each argument, and only then are the fields assigned.
    /// </summary>
    internal CallLoggerForSetFormulaPropertyMenuItemProvider(IContextMenuItemProvider __value, ILogger logger)
    {
      Guard.ThrowIf.Argument.IsNull<IContextMenuItemProvider>(__value, "__value");
      Guard.ThrowIf.Argument.IsNull<ILogger>(logger, "logger");
      _logger = logger;
      _value = __value;
    }

    public bool CanExecute(IPropertyDescriptionData descriptionData, IReadOnlyList<FamilyId> familyIds)
    {
      string methodName = "Eldeza.ModelsRepository.PropertyPage.ContextMenuItemProviders.SetFormulaPropertyMenuItemProvider.CanExecute";
      // Interpolation turns a null argument into an empty text rather than an exception, so
      // logging works for null input too.
      var sb = new StringBuilder();
      sb.Append($"Eldeza.ModelsRepository.DataCache.PropertyPage.IPropertyDescriptionData descriptionData = {descriptionData} ");
      sb.Append($"System.Collections.Generic.IReadOnlyList<Eldeza.ModelsRepository.DataProvider.FamilyId> familyIds = {familyIds} ");
      // The method name in the entry is this fixed string, whatever the runtime type of the
      // wrapped object.
      _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
      var stopwatch = System.Diagnostics.Stopwatch.StartNew();
      try
      {
        var result = _value.CanExecute(descriptionData,familyIds);
        // The measurement ends before logging; ElapsedMilliseconds truncates, so a 3.7 ms call is
        // reported as 3.
        stopwatch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception ex) 
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        // Rethrowing with a bare throw passes the same exception and stack trace to the caller.
        throw;
      }
    }

    /// <summary>
    /// Only the synchronous call that produces the Task is timed and guarded; a failure inside the
    /// Task surfaces where it is awaited, not in this catch.
    /// </summary>
    public Task ExecuteAsync(IReadOnlyList<FamilyId> familyIds, IPropertyDescriptionData descriptionData)
    {
      string methodName = "Eldeza.ModelsRepository.PropertyPage.ContextMenuItemProviders.SetFormulaPropertyMenuItemProvider.ExecuteAsync";
      var sb = new StringBuilder();
      sb.Append($"System.Collections.Generic.IReadOnlyList<Eldeza.ModelsRepository.DataProvider.FamilyId> familyIds = {familyIds} ");
      sb.Append($"Eldeza.ModelsRepository.DataCache.PropertyPage.IPropertyDescriptionData descriptionData = {descriptionData} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
      var stopwatch = System.Diagnostics.Stopwatch.StartNew();
      try
      {
        var result = _value.ExecuteAsync(familyIds,descriptionData);
        stopwatch.Stop();
        // The logged value is the Task object, not the result it completes with.
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception ex) 
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        throw;
      }
    }

    public string CommandId
    {
      get
      {
      string methodName = "Eldeza.ModelsRepository.PropertyPage.ContextMenuItemProviders.SetFormulaPropertyMenuItemProvider.get_CommandId";
      // A getter has no arguments, so the builder is left empty and an empty string is logged.
      var sb = new StringBuilder();
      _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
      var stopwatch = System.Diagnostics.Stopwatch.StartNew();
      try
      {
        var result = _value.CommandId;
        stopwatch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception ex) 
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        throw;
      }
      }
    }

    public string CommandName
    {
      get
      {
      string methodName = "Eldeza.ModelsRepository.PropertyPage.ContextMenuItemProviders.SetFormulaPropertyMenuItemProvider.get_CommandName";
      // As in CommandId, nothing is appended and the entry carries an empty arguments string.
      var sb = new StringBuilder();
      _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
      var stopwatch = System.Diagnostics.Stopwatch.StartNew();
      try
      {
        var result = _value.CommandName;
        stopwatch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception ex) 
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        throw;
      }
      }
    }

  }
}
