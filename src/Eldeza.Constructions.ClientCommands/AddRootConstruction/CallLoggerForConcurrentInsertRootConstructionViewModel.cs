/*
 * Logging proxy around one view model object that must implement
 * IConcurrentInsertConstructionViewModel, IConcurrentInsertRootConstructionViewModel and
 * INotifyPropertyChanged. Each property access writes a debug entry naming the wrapped member and
 * forwards the call to that object through _insertViewModel. It then logs the result and the
 * elapsed milliseconds, or on an exception logs a warning and rethrows. Change notifications take
 * a separate path: the constructor subscribes to the wrapped object's PropertyChanged, and each
 * event is re-raised from this proxy to the handlers registered through the explicit
 * INotifyPropertyChanged event, whose add and remove are logged too.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Collections.Generic;
using System.ComponentModel;
using Eldeza.Constructions.ClientCommands.InsertConstruction;
using Eldeza.Constructions.ClientLogic;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.Constructions.ClientCommands.AddRootConstruction
{
    [InterceptorProxyClass, DebuggerStepThrough]
    internal sealed class CallLoggerForConcurrentInsertRootConstructionViewModel : IConcurrentInsertRootConstructionViewModel, IConcurrentInsertConstructionViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Receives every forwarded property read and write.
        /// </summary>
        private readonly IConcurrentInsertConstructionViewModel _insertViewModel;
        /// <summary>
        /// The same object viewed as IConcurrentInsertRootConstructionViewModel; its cast in the
        /// constructor requires the wrapped object to implement that interface.
        /// </summary>
        private readonly IConcurrentInsertRootConstructionViewModel _rootViewModel;
        /// <summary>
        /// Kept to attach OnViewModelPropertyChanged to the wrapped object's notifications.
        /// </summary>
        private readonly INotifyPropertyChanged _notifyingViewModel;
        private readonly ILogger _logger;

        /// <summary>
        /// Holds the handlers that callers register on this proxy. It is raised only from
        /// OnViewModelPropertyChanged, never directly by a property setter in this class.
        /// </summary>
        private event PropertyChangedEventHandler? ForwardedPropertyChanged;

        /// <summary>
        /// Implemented explicitly, so the event can only be reached through an
        /// INotifyPropertyChanged reference, which is how WPF data binding subscribes.
        /// </summary>
        event PropertyChangedEventHandler? INotifyPropertyChanged.PropertyChanged
        {
            add
            {
                // Each accessor logs under the wrapped view model's name rather than this proxy's,
                // so the entries read as calls on ConcurrentInsertRootConstructionViewModel.
                const string methodName = "Eldeza.Constructions.ClientCommands.AddRootConstruction.ConcurrentInsertRootConstructionViewModel.add_PropertyChanged";
                var arguments = new StringBuilder();
                // A delegate formats through its ToString, which gives its type name, and a null
                // value formats as an empty string.
                arguments.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

                // The stopwatch is stopped only on success; the catch branch logs the exception
                // without an elapsed time.
                var stopwatch = Stopwatch.StartNew();
                try
                {
                    // Adding a null handler leaves the invocation list unchanged.
                    ForwardedPropertyChanged += value;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                }
                catch (Exception exception)
                {
                    // The exception object itself is passed as the log argument, not just its
                    // message.
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
            remove
            {
                // The add_ and remove_ prefixes keep the entries of the two accessors apart in the
                // log.
                const string methodName = "Eldeza.Constructions.ClientCommands.AddRootConstruction.ConcurrentInsertRootConstructionViewModel.remove_PropertyChanged";
                var arguments = new StringBuilder();
                arguments.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

                var stopwatch = Stopwatch.StartNew();
                try
                {
                    // Removes the last matching occurrence of the handler; a handler that was
                    // never added is ignored.
                    ForwardedPropertyChanged -= value;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    // throw; keeps the original exception and stack trace for the caller.
                    throw;
                }
            }
        }

        /// <summary>
        /// Takes a plain object and casts it three times. An object that lacks any of the
        /// interfaces fails with InvalidCastException before any handler is attached.
        /// </summary>
        internal CallLoggerForConcurrentInsertRootConstructionViewModel(object viewModel, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(viewModel, nameof(viewModel));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            _insertViewModel = (IConcurrentInsertConstructionViewModel)viewModel;
            _rootViewModel = (IConcurrentInsertRootConstructionViewModel)viewModel;
            _notifyingViewModel = (INotifyPropertyChanged)viewModel;
            // From here on, the wrapped object holds a reference to this proxy through the
            // handler, for as long as that subscription stays.
            _notifyingViewModel.PropertyChanged += OnViewModelPropertyChanged;
        }

        /// <summary>
        /// Passes the event args through unchanged, so the property names match the wrapped model,
        /// but the sender becomes this proxy. With no subscribers, the null-conditional call does
        /// nothing.
        /// </summary>
        private void OnViewModelPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            ForwardedPropertyChanged?.Invoke(this, e);
        }

        public IReadOnlyList<ConstructionProduct> Constructions
        {
            get
            {
                const string methodName = "Eldeza.Constructions.ClientCommands.AddRootConstruction.ConcurrentInsertRootConstructionViewModel.get_Constructions";
                // Getters take no arguments, so the builder stays empty and the Arguments
                // placeholder logs an empty string.
                var arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

                var stopwatch = Stopwatch.StartNew();
                try
                {
                    // The wrapped list instance is returned as it is; the logged value is however
                    // the logger renders that list.
                    var result = _insertViewModel.Constructions;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }

        public bool HasConstructions
        {
            get
            {
                const string methodName = "Eldeza.Constructions.ClientCommands.AddRootConstruction.ConcurrentInsertRootConstructionViewModel.get_HasConstructions";
                var arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

                var stopwatch = Stopwatch.StartNew();
                try
                {
                    // Read from the wrapped model on every call, and the proxy caches nothing, so
                    // each binding read adds two debug entries.
                    var result = _insertViewModel.HasConstructions;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }

        public ConstructionProduct? SelectedConstruction
        {
            get
            {
                const string methodName = "Eldeza.Constructions.ClientCommands.AddRootConstruction.ConcurrentInsertRootConstructionViewModel.get_SelectedConstruction";
                var arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

                var stopwatch = Stopwatch.StartNew();
                try
                {
                    // May be null; a null is logged and returned unchanged.
                    var result = _insertViewModel.SelectedConstruction;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
            set
            {
                const string methodName = "Eldeza.Constructions.ClientCommands.AddRootConstruction.ConcurrentInsertRootConstructionViewModel.set_SelectedConstruction";
                var arguments = new StringBuilder();
                // The argument text uses the value's ToString, or an empty string for null.
                arguments.Append($"Eldeza.Constructions.ClientLogic.ConstructionProduct? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

                var stopwatch = Stopwatch.StartNew();
                try
                {
                    // If the wrapped setter raises PropertyChanged synchronously, the subscribers
                    // of this proxy are notified through OnViewModelPropertyChanged before the
                    // returns entry below is written.
                    _insertViewModel.SelectedConstruction = value;
                    stopwatch.Stop();
                    // Setters log no return value, only the elapsed time.
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }

        public Meter X
        {
            get
            {
                // The get_ and set_ prefixes give one logged name per accessor, so reads and
                // writes of X appear as separate methods in the log.
                const string methodName = "Eldeza.Constructions.ClientCommands.AddRootConstruction.ConcurrentInsertRootConstructionViewModel.get_X";
                var arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

                var stopwatch = Stopwatch.StartNew();
                try
                {
                    var result = _insertViewModel.X;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
            set
            {
                const string methodName = "Eldeza.Constructions.ClientCommands.AddRootConstruction.ConcurrentInsertRootConstructionViewModel.set_X";
                var arguments = new StringBuilder();
                // Formats the Meter through its own ToString for the argument text.
                arguments.Append($"Prisarix.Common.InternationalSystemOfUnits.Meter value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

                var stopwatch = Stopwatch.StartNew();
                try
                {
                    // Any check or exception comes from the wrapped setter; the proxy only logs it
                    // and rethrows it.
                    _insertViewModel.X = value;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Mirrors X exactly, forwarding to _insertViewModel.Y with get_Y and set_Y as the logged
        /// names.
        /// </summary>
        public Meter Y
        {
            get
            {
                const string methodName = "Eldeza.Constructions.ClientCommands.AddRootConstruction.ConcurrentInsertRootConstructionViewModel.get_Y";
                var arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

                var stopwatch = Stopwatch.StartNew();
                try
                {
                    var result = _insertViewModel.Y;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
            set
            {
                const string methodName = "Eldeza.Constructions.ClientCommands.AddRootConstruction.ConcurrentInsertRootConstructionViewModel.set_Y";
                var arguments = new StringBuilder();
                arguments.Append($"Prisarix.Common.InternationalSystemOfUnits.Meter value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

                var stopwatch = Stopwatch.StartNew();
                try
                {
                    _insertViewModel.Y = value;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Follows the same pattern for Z, with get_Z and set_Z as the logged names.
        /// </summary>
        public Meter Z
        {
            get
            {
                const string methodName = "Eldeza.Constructions.ClientCommands.AddRootConstruction.ConcurrentInsertRootConstructionViewModel.get_Z";
                var arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

                var stopwatch = Stopwatch.StartNew();
                try
                {
                    var result = _insertViewModel.Z;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
            set
            {
                const string methodName = "Eldeza.Constructions.ClientCommands.AddRootConstruction.ConcurrentInsertRootConstructionViewModel.set_Z";
                var arguments = new StringBuilder();
                arguments.Append($"Prisarix.Common.InternationalSystemOfUnits.Meter value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

                var stopwatch = Stopwatch.StartNew();
                try
                {
                    _insertViewModel.Z = value;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Only a getter is forwarded, so the proxy offers no way to set Placement.
        /// </summary>
        public TransformationMatrix Placement
        {
            get
            {
                const string methodName = "Eldeza.Constructions.ClientCommands.AddRootConstruction.ConcurrentInsertRootConstructionViewModel.get_Placement";
                var arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

                var stopwatch = Stopwatch.StartNew();
                try
                {
                    // The matrix is read fresh from the wrapped model on each access.
                    var result = _insertViewModel.Placement;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Forwarded on each read without caching, so after a PropertyChanged for this property a
        /// binding gets the wrapped model's current value.
        /// </summary>
        public bool CanInsert
        {
            get
            {
                const string methodName = "Eldeza.Constructions.ClientCommands.AddRootConstruction.ConcurrentInsertRootConstructionViewModel.get_CanInsert";
                var arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

                var stopwatch = Stopwatch.StartNew();
                try
                {
                    var result = _insertViewModel.CanInsert;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (Exception exception)
                {
                    // As everywhere in this class, a failure in the wrapped getter is logged as a
                    // warning and then rethrown unchanged.
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }
    }
}
