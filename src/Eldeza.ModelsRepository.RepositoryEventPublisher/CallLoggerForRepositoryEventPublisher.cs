/*
 * Wraps one object that implements three publisher and reactor-controller interfaces and logs
 * every call made through it. Each method logs a Debug entry line with the method name and an
 * argument string, then starts a Stopwatch and forwards the call to the wrapped object. On return
 * it logs a second Debug line with the elapsed milliseconds and, for RemoveReactor, the returned
 * bool. If the wrapped call throws, the exception is logged as a Warning and rethrown with a bare
 * throw, so callers see the original exception and stack trace; no elapsed time is logged in that
 * case. Apart from the references set in the constructor, the wrapper keeps no state of its own.
 */
using Eldeza.Core.Container.ProjectScope;
using Eldeza.Interceptors;
using Guard;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProviderAccess;

namespace Eldeza.ModelsRepository.RepositoryEventPublisher;

#region RepositoryEventPublisher

/// <summary>
/// DebuggerStepThrough tells the debugger not to stop inside these wrapper members, so stepping in
/// lands in the wrapped implementation instead.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForRepositoryEventPublisher : IRootRepositoryEventPublisherInternal, IRepositoryEventPublisherInternal, IRepositoryEventReactorController
{
    /// <summary>
    /// All three fields reference the same object passed to the constructor, each typed as one
    /// interface, so each method can forward through the interface that declares it.
    /// </summary>
    private readonly IRepositoryEventPublisherInternal __item0;
    private readonly IRepositoryEventReactorController __item1;
    private readonly IRootRepositoryEventPublisherInternal __item2;
    private readonly ILogger _logger;

    /// <summary>
    /// The object is cast to all three interfaces up front, so an object that lacks any of them
    /// fails here with InvalidCastException rather than on a later call; null arguments fail the
    /// guard checks before any cast.
    /// </summary>
    internal CallLoggerForRepositoryEventPublisher(object __value, ILogger logger)
    {
        ThrowIf.Argument.IsNull(__value, nameof(__value));
        ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = (IRepositoryEventPublisherInternal)__value;
        __item1 = (IRepositoryEventReactorController)__value;
        __item2 = (IRootRepositoryEventPublisherInternal)__value;
    }

    public void PublishChanges(ReadOnlyList<ChangeDescription> changeDescriptions)
    {
        // The logged name is that of the wrapped RepositoryEventPublisher method rather than this
        // wrapper, so log lines read as calls on the wrapped class.
        const string __methodName = "Eldeza.ModelsRepository.RepositoryEventPublisher.RepositoryEventPublisher.PublishChanges";
        var __arguments = new StringBuilder();
        // Only the parameter's type and name go into the log text; the list argument itself is
        // never read here, so the cost of the entry line does not depend on the list's length.
        __arguments.Append($"Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Eldeza.ModelsRepository.DataProvider.ChangeDescription> changeDescriptions = RefLike type without ToString() method ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            __item0.PublishChanges(changeDescriptions);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    public void PublishVCSChanged()
    {
        const string __methodName = "Eldeza.ModelsRepository.RepositoryEventPublisher.RepositoryEventPublisher.PublishVCSChanged";
        var __arguments = new StringBuilder();
        // With no parameters the argument string stays empty, so the entry line ends right after
        // the method name.
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            __item0.PublishVCSChanged();
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    public void PublishLocalChangesListChanged()
    {
        const string __methodName = "Eldeza.ModelsRepository.RepositoryEventPublisher.RepositoryEventPublisher.PublishLocalChangesListChanged";
        var __arguments = new StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            __item0.PublishLocalChangesListChanged();
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    public void AddReactor(IDataProviderChangeReactor reactor)
    {
        const string __methodName = "Eldeza.ModelsRepository.RepositoryEventPublisher.RepositoryEventPublisher.AddReactor";
        var __arguments = new StringBuilder();
        // Interpolation calls the reactor's ToString; a null reactor gives an empty value here and
        // is still passed on to the wrapped AddReactor, whose own checks decide what happens.
        __arguments.Append($"Eldeza.ModelsRepository.DataProviderAccess.IDataProviderChangeReactor reactor = {reactor} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            __item1.AddReactor(reactor);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    public bool RemoveReactor(IDataProviderChangeReactor reactor)
    {
        const string __methodName = "Eldeza.ModelsRepository.RepositoryEventPublisher.RepositoryEventPublisher.RemoveReactor";
        var __arguments = new StringBuilder();
        __arguments.Append($"Eldeza.ModelsRepository.DataProviderAccess.IDataProviderChangeReactor reactor = {reactor} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            bool __returnValue = __item1.RemoveReactor(reactor);
            stopwatch.Stop();
            // The wrapped result is logged before it is returned, so the log records whether the
            // wrapped RemoveReactor reported success.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, stopwatch.ElapsedMilliseconds);
            return __returnValue;
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }
}
#endregion
