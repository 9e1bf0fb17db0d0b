/*
 * Wraps another operation dependencies provider and forwards every interface member to it
 * unchanged, writing a debug entry before each call and a second one with the result and elapsed
 * milliseconds after it. A failing call is logged as a warning and rethrown, so callers get the
 * same result or exception as the wrapped provider would give them. The only state is the two
 * readonly references set in the constructor. Nothing is cached and no call order is required, so
 * each call reaches the wrapped provider again.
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
  internal sealed class CallLoggerForConcurrentAddReferenceIdToCollectionOperationDependenciesProvider : IConcurrentSpecificOperationDependenciesProvider
  {
    /// <summary>
    /// Every member delegates to this provider.
    /// </summary>
    private readonly IConcurrentSpecificOperationDependenciesProvider __item0;

    private readonly ILogger _logger;

    /// <summary>
    /// Both arguments are required. A null for either one throws from the guard before any field is
    /// assigned, so a constructed instance never holds a null reference.
    /// </summary>
    internal CallLoggerForConcurrentAddReferenceIdToCollectionOperationDependenciesProvider(IConcurrentSpecificOperationDependenciesProvider __value, ILogger logger)
    {
      Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
      Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
      _logger = logger;
      __item0 = __value;
    }

    public IEnumerable<RepositoryObjectId> ProvideUsedObjects(Operation operation)
    {
      // This is a fixed literal naming
      // ConcurrentAddReferenceIdToCollectionOperationDependenciesProvider rather than this class.
      // It is not read from the runtime type of __item0, so the log shows this name whatever
      // provider was passed in.
      string __methodname__ = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation.ConcurrentAddReferenceIdToCollectionOperationDependenciesProvider.ProvideUsedObjects";
      StringBuilder __args__ = new StringBuilder();
      // The interpolation calls the operation's ToString on every call, before the logger decides
      // whether debug output is enabled. A null operation becomes an empty string here and is
      // passed on to the wrapped provider unchecked.
      __args__.Append($"Eldeza.Collaboration.Core.Operations.Operation operation = {operation} ");
      _logger.Debug("{MethodName} is called {Arguments}", __methodname__, __args__.ToString());
      // Timing starts after the entry log, so the reported milliseconds cover only the delegated
      // call.
      Stopwatch __stopwatch__ = Stopwatch.StartNew();
      try
      {
        // If the wrapped provider returns a lazily evaluated sequence, none of its work has run
        // yet at this point. The elapsed time then covers only obtaining the sequence, and an
        // exception thrown while the caller later enumerates it never passes through this catch.
        IEnumerable<RepositoryObjectId> __result__ = __item0.ProvideUsedObjects(operation);
        __stopwatch__.Stop();
        // The sequence object itself is handed to the logger as the return value, and it is not
        // copied or materialised first.
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodname__, __result__, __stopwatch__.ElapsedMilliseconds);
        return __result__;
      }
      catch (Exception __exception__)
      {
        // Logged at warning level with no elapsed time, since the stopwatch is only read on the
        // success path.
        _logger.Warning("{MethodName} throws {@Exception}", __methodname__, __exception__);
        // A bare throw rethrows the same exception with its original stack trace, so the only
        // thing this wrapper adds is the log output.
        throw;
      }
    }

    /// <summary>
    /// Follows the same log, time, delegate and rethrow sequence as ProvideUsedObjects. Only the
    /// delegated member and the logged name differ.
    /// </summary>
    public IEnumerable<RepositoryObjectId> ProvideModifiedObjects(Operation operation)
    {
      string __methodname__ = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation.ConcurrentAddReferenceIdToCollectionOperationDependenciesProvider.ProvideModifiedObjects";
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

    /// <summary>
    /// Same pattern again, here returning model ids from the wrapped provider.
    /// </summary>
    public IEnumerable<ModelId> ProvideUsedModels(Operation operation)
    {
      string __methodname__ = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation.ConcurrentAddReferenceIdToCollectionOperationDependenciesProvider.ProvideUsedModels";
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
      string __methodname__ = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation.ConcurrentAddReferenceIdToCollectionOperationDependenciesProvider.ProvideModifiedModels";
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

    /// <summary>
    /// Same pattern, returning the wrapped provider's field ids.
    /// </summary>
    public IEnumerable<InstanceFieldId> ProvideModifiedFields(Operation operation)
    {
      string __methodname__ = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation.ConcurrentAddReferenceIdToCollectionOperationDependenciesProvider.ProvideModifiedFields";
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
        string __methodname__ = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation.ConcurrentAddReferenceIdToCollectionOperationDependenciesProvider.get_OperationType";
        StringBuilder __args__ = new StringBuilder();
        // The getter takes no arguments, so the builder stays empty and the entry log shows an
        // empty argument text.
        _logger.Debug("{MethodName} is called {Arguments}", __methodname__, __args__.ToString());
        Stopwatch __stopwatch__ = Stopwatch.StartNew();
        try
        {
          // The type is read from the wrapped provider on every access and is not cached here.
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
