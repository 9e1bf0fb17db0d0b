/*
 * Decorates an operation dependencies provider so that every call made through the interface is
 * logged at debug level on entry and on return, together with the elapsed milliseconds. A failing
 * call is logged at warning level and the same exception is rethrown. Results and exceptions pass
 * through untouched. The wrapper holds only the wrapped provider and the logger, both fixed at
 * construction, and it imposes no call order.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation
{
  [DebuggerStepThrough()]
  [InterceptorProxyClass]
  internal sealed class CallLoggerForConcurrentClearInstanceValueOperationDependenciesProvider : IConcurrentSpecificOperationDependenciesProvider
  {
    /// <summary>
    /// This provider receives every forwarded call. It is set once and never replaced.
    /// </summary>
    private readonly IConcurrentSpecificOperationDependenciesProvider __item0;

    private readonly ILogger _logger;

    /// <summary>
    /// The guards reject a null provider or logger with an exception before assignment, so the
    /// other members can use both fields without checking them.
    /// </summary>
    internal CallLoggerForConcurrentClearInstanceValueOperationDependenciesProvider(IConcurrentSpecificOperationDependenciesProvider __value, ILogger logger)
    {
      Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
      Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
      _logger = logger;
      __item0 = __value;
    }

    public IEnumerable<RepositoryObjectId> ProvideUsedObjects(Operation operation)
    {
      // This literal names ConcurrentClearInstanceValueOperationDependenciesProvider and does not
      // change with the actual type passed as __value.
      string __methodname__ = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation.ConcurrentClearInstanceValueOperationDependenciesProvider.ProvideUsedObjects";
      StringBuilder __args__ = new StringBuilder();
      // Produces "… operation = X " with a trailing space, where X is the operation's ToString
      // text. The string is built even when debug entries are filtered out.
      __args__.Append($"Eldeza.Collaboration.Core.Operations.Operation operation = {operation} ");
      _logger.Debug("{MethodName} is called {Arguments}", __methodname__, __args__.ToString());
      Stopwatch __stopwatch__ = Stopwatch.StartNew();
      try
      {
        // The operation is forwarded as it is, and any null check is left to the wrapped provider.
        IEnumerable<RepositoryObjectId> __result__ = __item0.ProvideUsedObjects(operation);
        // The stopwatch is stopped before the exit log, so the logging cost is excluded. For a
        // deferred sequence the time also excludes enumeration, and exceptions raised during that
        // later enumeration are not caught or logged here.
        __stopwatch__.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodname__, __result__, __stopwatch__.ElapsedMilliseconds);
        return __result__;
      }
      catch (Exception __exception__)
      {
        // Logged at warning level, without an elapsed time, before the exception propagates.
        _logger.Warning("{MethodName} throws {@Exception}", __methodname__, __exception__);
        // The rethrow keeps the original exception object and stack trace.
        throw;
      }
    }

    /// <summary>
    /// ProvideModifiedObjects, ProvideUsedModels, ProvideModifiedModels and ProvideModifiedFields
    /// repeat this pattern exactly, differing only in the delegated member, the result type and the
    /// logged name.
    /// </summary>
    public IEnumerable<RepositoryObjectId> ProvideModifiedObjects(Operation operation)
    {
      string __methodname__ = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation.ConcurrentClearInstanceValueOperationDependenciesProvider.ProvideModifiedObjects";
      StringBuilder __args__ = new StringBuilder();
      __args__.Append($"Eldeza.Collaboration.Core.Operations.Operation operation = {operation} ");
      _logger.Debug("{MethodName} is called {Arguments}", __methodname__, __args__.ToString());
      Stopwatch __stopwatch__ = Stopwatch.StartNew();
      try
      {
        IEnumerable<RepositoryObjectId> __result__ = __item0.ProvideModifiedObjects(operation);
        __stopwatch__.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodname__, __result__, __stopwatch__.ElapsedMilliseconds);
        return __result__;
      }
      catch (Exception __exception__)
      {
        _logger.Warning("{MethodName} throws {@Exception}", __methodname__, __exception__);
        throw;
      }
    }

    public IEnumerable<ModelId> ProvideUsedModels(Operation operation)
    {
      string __methodname__ = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation.ConcurrentClearInstanceValueOperationDependenciesProvider.ProvideUsedModels";
      StringBuilder __args__ = new StringBuilder();
      __args__.Append($"Eldeza.Collaboration.Core.Operations.Operation operation = {operation} ");
      _logger.Debug("{MethodName} is called {Arguments}", __methodname__, __args__.ToString());
      Stopwatch __stopwatch__ = Stopwatch.StartNew();
      try
      {
        IEnumerable<ModelId> __result__ = __item0.ProvideUsedModels(operation);
        __stopwatch__.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodname__, __result__, __stopwatch__.ElapsedMilliseconds);
        return __result__;
      }
      catch (Exception __exception__)
      {
        _logger.Warning("{MethodName} throws {@Exception}", __methodname__, __exception__);
        throw;
      }
    }

    public IEnumerable<ModelId> ProvideModifiedModels(Operation operation)
    {
      string __methodname__ = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation.ConcurrentClearInstanceValueOperationDependenciesProvider.ProvideModifiedModels";
      StringBuilder __args__ = new StringBuilder();
      __args__.Append($"Eldeza.Collaboration.Core.Operations.Operation operation = {operation} ");
      _logger.Debug("{MethodName} is called {Arguments}", __methodname__, __args__.ToString());
      Stopwatch __stopwatch__ = Stopwatch.StartNew();
      try
      {
        IEnumerable<ModelId> __result__ = __item0.ProvideModifiedModels(operation);
        __stopwatch__.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodname__, __result__, __stopwatch__.ElapsedMilliseconds);
        return __result__;
      }
      catch (Exception __exception__)
      {
        _logger.Warning("{MethodName} throws {@Exception}", __methodname__, __exception__);
        throw;
      }
    }

    public IEnumerable<InstanceFieldId> ProvideModifiedFields(Operation operation)
    {
      string __methodname__ = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation.ConcurrentClearInstanceValueOperationDependenciesProvider.ProvideModifiedFields";
      StringBuilder __args__ = new StringBuilder();
      __args__.Append($"Eldeza.Collaboration.Core.Operations.Operation operation = {operation} ");
      _logger.Debug("{MethodName} is called {Arguments}", __methodname__, __args__.ToString());
      Stopwatch __stopwatch__ = Stopwatch.StartNew();
      try
      {
        IEnumerable<InstanceFieldId> __result__ = __item0.ProvideModifiedFields(operation);
        __stopwatch__.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodname__, __result__, __stopwatch__.ElapsedMilliseconds);
        return __result__;
      }
      catch (Exception __exception__)
      {
        _logger.Warning("{MethodName} throws {@Exception}", __methodname__, __exception__);
        throw;
      }
    }

    public Type OperationType
    {
      get
      {
        string __methodname__ = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation.ConcurrentClearInstanceValueOperationDependenciesProvider.get_OperationType";
        StringBuilder __args__ = new StringBuilder();
        // There are no parameters, so Arguments is logged as an empty string.
        _logger.Debug("{MethodName} is called {Arguments}", __methodname__, __args__.ToString());
        Stopwatch __stopwatch__ = Stopwatch.StartNew();
        try
        {
          // The value is read through on each access and nothing is stored in the wrapper.
          Type __result__ = __item0.OperationType;
          __stopwatch__.Stop();
          _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodname__, __result__, __stopwatch__.ElapsedMilliseconds);
          return __result__;
        }
        catch (Exception __exception__)
        {
          _logger.Warning("{MethodName} throws {@Exception}", __methodname__, __exception__);
          throw;
        }
      }
    }
  }
}
