/*
 * Adds logging around an inner IContextMenuItemProvider by forwarding its two methods and two
 * properties one to one. Before each forward a debug entry records the member name and rendered
 * arguments; afterwards another records the returned value and elapsed whole milliseconds. Any
 * exception from the inner call is logged as a warning and rethrown as is, so this wrapper changes
 * no results.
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
  /// With DebuggerStepThrough, the debugger does not stop in these forwarding members when stepping
  /// in.
  /// </summary>
  [System.Diagnostics.DebuggerStepThrough]
  [InterceptorProxyClass]
  internal sealed class CallLoggerForSetDependentPropertyMenuItemProvider : IContextMenuItemProvider
  {
    /// <summary>
    /// Every forwarded member reads from this inner provider and nothing else.
    /// </summary>
    private readonly IContextMenuItemProvider _value;
    private readonly ILogger _logger;

    /// <summary>
    /// Both parameters are passed to the guard first, then stored.
    /// </summary>
    internal CallLoggerForSetDependentPropertyMenuItemProvider(IContextMenuItemProvider __value, ILogger logger)
    {
      Guard.ThrowIf.Argument.IsNull<IContextMenuItemProvider>(__value, "__value");
      Guard.ThrowIf.Argument.IsNull<ILogger>(logger, "logger");
      _logger = logger;
      _value = __value;
    }

    public bool CanExecute(IPropertyDescriptionData descriptionData, IReadOnlyList<FamilyId> familyIds)
    {
      string methodName = "Eldeza.ModelsRepository.PropertyPage.ContextMenuItemProviders.SetDependentPropertyMenuItemProvider.CanExecute";
      // The argument text is built before the call, from the arguments' string forms, in parameter
      // order.
      var sb = new StringBuilder();
      sb.Append($"Eldeza.ModelsRepository.DataCache.PropertyPage.IPropertyDescriptionData descriptionData = {descriptionData} ");
      sb.Append($"System.Collections.Generic.IReadOnlyList<Eldeza.ModelsRepository.DataProvider.FamilyId> familyIds = {familyIds} ");
      // Logging the call first means an entry exists even for calls that then fail.
      _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
      var stopwatch = System.Diagnostics.Stopwatch.StartNew();
      try
      {
        var result = _value.CanExecute(descriptionData,familyIds);
        // Stopping the stopwatch before logging measures the inner call alone; with whole
        // milliseconds, 0.4 ms is reported as 0.
        stopwatch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception ex) 
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        // A bare throw keeps the original exception and its stack trace for the caller.
        throw;
      }
    }

    /// <summary>
    /// The inner Task is returned without awaiting, so the measured time covers only its creation,
    /// and exceptions thrown later inside it bypass this catch.
    /// </summary>
    public Task ExecuteAsync(IReadOnlyList<FamilyId> familyIds, IPropertyDescriptionData descriptionData)
    {
      string methodName = "Eldeza.ModelsRepository.PropertyPage.ContextMenuItemProviders.SetDependentPropertyMenuItemProvider.ExecuteAsync";
      var sb = new StringBuilder();
      sb.Append($"System.Collections.Generic.IReadOnlyList<Eldeza.ModelsRepository.DataProvider.FamilyId> familyIds = {familyIds} ");
      sb.Append($"Eldeza.ModelsRepository.DataCache.PropertyPage.IPropertyDescriptionData descriptionData = {descriptionData} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
      var stopwatch = System.Diagnostics.Stopwatch.StartNew();
      try
      {
        var result = _value.ExecuteAsync(familyIds,descriptionData);
        stopwatch.Stop();
        // The Task object is logged here, not what it later yields.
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
      string methodName = "Eldeza.ModelsRepository.PropertyPage.ContextMenuItemProviders.SetDependentPropertyMenuItemProvider.get_CommandId";
      // No arguments are appended, so the call entry shows an empty arguments string.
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
      string methodName = "Eldeza.ModelsRepository.PropertyPage.ContextMenuItemProviders.SetDependentPropertyMenuItemProvider.get_CommandName";
      // The getter logs an empty arguments string and then forwards to the inner CommandName.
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
