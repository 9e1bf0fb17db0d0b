/*
 * Wraps a property-page object description holder in two decorators that expose the same holder
 * interface and disposal. One logs each call at debug level with its arguments and elapsed
 * milliseconds, and logs any exception as a warning before rethrowing it. The other opens a scope
 * from a dispose-blocker manager around each call and lets Dispose wait for open scopes before
 * disposing the wrapped object. Both take the wrapped object as a plain object and cast it to the
 * holder interface and to IDisposable. Both forward the inner holder's change event to their own
 * subscribers with themselves as sender.
 */
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.PropertyPage.Gui;
using Eldeza.PropertyPage.Interfaces;
using Prisarix.Common.Logging;
using Prisarix.Scaffolding;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;

namespace Eldeza.ModelsRepository.PropertyPage
{
    [Interceptors.InterceptorProxyClass]
    [DebuggerStepThrough]
    internal sealed class CallLoggerForConcurrentPropertyPageObjectDescriptionHolder : IDisposable, IConcurrentPropertyPageObjectDescriptionHolder
    {
        /// <summary>
        /// The same wrapped instance seen through two interfaces: calls and the event go to
        /// _holder, disposal goes to _disposable.
        /// </summary>
        private readonly IConcurrentPropertyPageObjectDescriptionHolder _holder;
        private readonly IDisposable _disposable;
        private readonly ILogger _logger;

        /// <summary>
        /// Subscribers of this proxy are stored here rather than on the wrapped holder, so they
        /// only receive events re-raised by OnHolderObjectDescriptionChanged, with the proxy as
        /// sender.
        /// </summary>
        private event EventHandler<ObjectDescriptionChangedEventArgs>? _objectDescriptionChanged;

        event EventHandler<ObjectDescriptionChangedEventArgs>? IConcurrentPropertyPageObjectDescriptionHolder.ObjectDescriptionChanged
        {
            add
            {
                // The accessor is logged as add_ObjectDescriptionChanged under the wrapped
                // holder's type name, not under this proxy's name.
                const string method = "Eldeza.ModelsRepository.PropertyPage.ConcurrentPropertyPageObjectDescriptionHolder.add_ObjectDescriptionChanged";
                var argumentsBuilder = new StringBuilder();
                argumentsBuilder.Append($"System.EventHandler<Eldeza.PropertyPage.Interfaces.ObjectDescriptionChangedEventArgs?> value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", method, argumentsBuilder.ToString());
                // Timing starts after the call is logged, so the elapsed milliseconds cover only
                // the subscription itself; on an exception the stopwatch is left running and no
                // elapsed time is logged.
                var stopwatch = Stopwatch.StartNew();
                try
                {
                    _objectDescriptionChanged += value;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", method, stopwatch.ElapsedMilliseconds);
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", method, exception);
                    throw;
                }
            }
            remove
            {
                const string method = "Eldeza.ModelsRepository.PropertyPage.ConcurrentPropertyPageObjectDescriptionHolder.remove_ObjectDescriptionChanged";
                var argumentsBuilder = new StringBuilder();
                argumentsBuilder.Append($"System.EventHandler<Eldeza.PropertyPage.Interfaces.ObjectDescriptionChangedEventArgs?> value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", method, argumentsBuilder.ToString());
                var stopwatch = Stopwatch.StartNew();
                try
                {
                    _objectDescriptionChanged -= value;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", method, stopwatch.ElapsedMilliseconds);
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", method, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// The null checks run before the casts, so a null value fails with the guard's exception;
        /// a non-null value lacking either interface throws InvalidCastException.
        /// </summary>
        internal CallLoggerForConcurrentPropertyPageObjectDescriptionHolder(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);
            _logger = logger;
            _holder = (IConcurrentPropertyPageObjectDescriptionHolder)__value;
            _disposable = (IDisposable)__value;
            _holder.ObjectDescriptionChanged += OnHolderObjectDescriptionChanged;
        }

        private void OnHolderObjectDescriptionChanged(object? sender, ObjectDescriptionChangedEventArgs e)
        {
            // Re-raised with this proxy as sender; the null-conditional call does nothing when no
            // one has subscribed.
            _objectDescriptionChanged?.Invoke(this, e);
        }

        public Task CreateNewObjectDescriptionAsync(IReadOnlySet<SelectionSetTuple> selectionSetTuples)
        {
            const string method = "Eldeza.ModelsRepository.PropertyPage.ConcurrentPropertyPageObjectDescriptionHolder.CreateNewObjectDescriptionAsync";
            var argumentsBuilder = new StringBuilder();
            argumentsBuilder.Append($"System.Collections.Generic.IReadOnlySet<Eldeza.ModelsRepository.DataCache.PropertyPage.SelectionSetTuple> selectionSetTuples = {selectionSetTuples} ");
            _logger.Debug("{MethodName} is called {Arguments}", method, argumentsBuilder.ToString());
            // The returned Task is not awaited, so the elapsed time covers only the synchronous
            // part until the Task is handed back, and a fault inside the Task is neither caught
            // nor logged here; the debug line logs the Task object itself.
            var stopwatch = Stopwatch.StartNew();
            try
            {
                var returnValue = _holder.CreateNewObjectDescriptionAsync(selectionSetTuples);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", method, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", method, exception);
                throw;
            }
        }

        public void Dispose()
        {
            const string method = "Eldeza.ModelsRepository.PropertyPage.ConcurrentPropertyPageObjectDescriptionHolder.Dispose";
            // Dispose has no arguments, so the builder stays empty and an empty argument string is
            // logged.
            var argumentsBuilder = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", method, argumentsBuilder.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                _disposable.Dispose();
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", method, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", method, exception);
                throw;
            }
        }
    }

    [Interceptors.InterceptorProxyClass]
    [DebuggerStepThrough]
    internal sealed class GuardFromConcurrentDisposeForConcurrentPropertyPageObjectDescriptionHolder : IDisposable, IConcurrentPropertyPageObjectDescriptionHolder
    {
        private readonly IConcurrentPropertyPageObjectDescriptionHolder _holder;
        private readonly IDisposable _disposable;
        /// <summary>
        /// Created per proxy in the constructor, so each guard tracks only its own calls in
        /// progress and its own disposed mark.
        /// </summary>
        private readonly DisposeBlockerScopeManager _disposeBlockerScopeManager;

        private event EventHandler<ObjectDescriptionChangedEventArgs>? _objectDescriptionChanged;

        event EventHandler<ObjectDescriptionChangedEventArgs>? IConcurrentPropertyPageObjectDescriptionHolder.ObjectDescriptionChanged
        {
            add
            {
                // Each accessor and call holds a scope for as long as it touches the wrapped
                // holder, so Dispose can wait for it; as the method name says, opening a scope can
                // throw instead of returning one.
                using (_disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
                {
                    _objectDescriptionChanged += value;
                }
            }
            remove
            {
                using (_disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
                {
                    _objectDescriptionChanged -= value;
                }
            }
        }

        internal GuardFromConcurrentDisposeForConcurrentPropertyPageObjectDescriptionHolder(object __value)
        {
            Guard.ThrowIf.Argument.IsNull(__value);
            _disposeBlockerScopeManager = new DisposeBlockerScopeManager();
            _holder = (IConcurrentPropertyPageObjectDescriptionHolder)__value;
            _disposable = (IDisposable)__value;
            _holder.ObjectDescriptionChanged += OnHolderObjectDescriptionChanged;
        }

        private void OnHolderObjectDescriptionChanged(object? sender, ObjectDescriptionChangedEventArgs e)
        {
            _objectDescriptionChanged?.Invoke(this, e);
        }

        public Task CreateNewObjectDescriptionAsync(IReadOnlySet<SelectionSetTuple> selectionSetTuples)
        {
            // The using scope closes as soon as the inner call returns its Task, not when the Task
            // completes, so Dispose may go ahead while that asynchronous work is still running.
            using (_disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
            {
                return _holder.CreateNewObjectDescriptionAsync(selectionSetTuples);
            }
        }

        public void Dispose()
        {
            // Any call for which marking the proxy disposed fails returns at once, without waiting
            // and without disposing the wrapped object.
            if (!_disposeBlockerScopeManager.TryMarkDisposed())
            {
                return;
            }

            // Marking comes before waiting, so scopes already open can finish before the wrapped
            // object is disposed.
            _disposeBlockerScopeManager.WaitForAllScopesToComplete();
            _disposable.Dispose();
        }
    }
}
