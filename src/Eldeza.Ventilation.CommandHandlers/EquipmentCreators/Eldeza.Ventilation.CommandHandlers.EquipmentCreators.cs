/*
 * Wraps each of eight ventilation equipment creators in a logging decorator. Each decorator
 * implements the same interface and forwards every call to the instance it was built with. Each
 * wrapper holds that inner creator and an ILogger, both passed to its internal constructor. Create
 * and the EquipmentType getter follow one pattern: log a Debug entry with a fixed method name and
 * the formatted arguments, time the inner call with a Stopwatch, log the result and elapsed
 * milliseconds, and return the result unchanged. If the inner call throws, a Warning entry carries
 * the exception and the same exception is rethrown. The wrappers share no state, and only the
 * linear-equipment wrapper accepts a plain object, which it casts to two interfaces.
 */
namespace Eldeza.Ventilation.CommandHandlers.EquipmentCreators
{
    #region Generated Code From Nuget Package 'Eldeza.Interceptors'

    using Eldeza.Interceptors;
    using Prisarix.Common.Logging;
    using System;
    using System.Diagnostics;

    /// <summary>
    /// Decorator for an IVentilationEquipmentCreator. Callers use it in place of the inner creator
    /// and get the same return values and exceptions, with log entries added around each call.
    /// DebuggerStepThrough makes the debugger step over these wrapper bodies instead of into them.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForVentilationCrossCreator : IVentilationEquipmentCreator
    {
        /// <summary>
        /// Receives every forwarded call. Because it is readonly, a wrapper keeps the instance
        /// given at construction for its whole lifetime.
        /// </summary>
        private readonly IVentilationEquipmentCreator __item0;

        /// <summary>
        /// Receives the Debug and Warning entries written by both members of this wrapper.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// Internal, so only code in this assembly can build the wrapper. The null checks on both
        /// arguments run before any field is assigned.
        /// </summary>
        internal CallLoggerForVentilationCrossCreator(IVentilationEquipmentCreator __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        public Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<Eldeza.RepositoryCommands.Base.EmptyOutput> Create(Eldeza.ModelsRepository.Products.IProduct product, Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<EquipmentConnection> connections, Eldeza.Ventilation.Commands.EquipmentCreationParameters parameters)
        {
            // The constant names VentilationCrossCreator.Create, not this wrapper class. Log
            // entries carry that label whichever IVentilationEquipmentCreator was passed to the
            // constructor.
            const string __methodName = "Eldeza.Ventilation.CommandHandlers.EquipmentCreators.VentilationCrossCreator.Create";
            // The argument text is built before the try block. If product's or parameters'
            // ToString throws, no Warning is logged here and the inner creator is never called.
            var __arguments = new System.Text.StringBuilder();
            // Interpolation calls product's ToString on every call, whatever the logger then does
            // with Debug entries, because the text is finished before the logger sees it. A null
            // product renders as empty text, giving "product =  " followed by the next argument.
            __arguments.Append($"Eldeza.ModelsRepository.Products.IProduct product = {product} ");
            // The connections entry is a constant string, so neither the list's contents nor its
            // count reach the log. Two calls with different connections produce identical argument
            // text.
            __arguments.Append("Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Eldeza.Ventilation.CommandHandlers.EquipmentConnection> connections = RefLike type without ToString() method ");
            __arguments.Append($"Eldeza.Ventilation.Commands.EquipmentCreationParameters parameters = {parameters} ");
            // The template's two placeholders take, in order, the method name and the combined
            // argument text, in which each argument ends with a single space.
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            // Started after the entry log, so the measured time covers the inner Create call only,
            // not argument formatting or the first log write.
            Stopwatch __stopwatch = Stopwatch.StartNew();
            try
            {
                // Whatever the returned IFallibleCommandOutput holds is logged at Debug and
                // returned. Only a thrown exception reaches the Warning path.
                var __returnValue = __item0.Create(product, connections, parameters);
                __stopwatch.Stop();
                // ElapsedMilliseconds is a whole number that drops fractions. A call lasting 0.4
                // ms is logged as 0, and one lasting 12.7 ms as 12.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (Exception exception)
            {
                // On this path the stopwatch is never stopped and no elapsed time is logged. The
                // Exception placeholder receives the exception object itself, not only its
                // message.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                // A bare throw rethrows the same exception with its original stack trace, so
                // callers see exactly what the inner creator threw.
                throw;
            }
        }

        public Eldeza.Ventilation.Commands.VentilationEquipmentType EquipmentType
        {
            get
            {
                // get_EquipmentType is the name the runtime gives a property's get accessor, here
                // placed under the VentilationCrossCreator type name.
                const string __methodName = "Eldeza.Ventilation.CommandHandlers.EquipmentCreators.VentilationCrossCreator.get_EquipmentType";
                // The getter has no parameters, so the builder stays empty and the entry log
                // carries an empty Arguments value.
                var __arguments = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
                // Timing covers only the single property read on the inner creator.
                Stopwatch __stopwatch = Stopwatch.StartNew();
                try
                {
                    // The inner property is read on every access and the value is not cached, so
                    // each read of EquipmentType writes its own pair of Debug entries.
                    var __returnValue = __item0.EquipmentType;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
                    return __returnValue;
                }
                catch (Exception exception)
                {
                    // Logged at Warning level, the same level Create uses for exceptions, before
                    // the rethrow on the next line.
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                    throw;
                }
            }
        }
    }

    /// <summary>
    /// Uses the same forwarding and logging steps as the cross wrapper above, applied to the
    /// creator passed as __value. Its log labels use the VentilationDiffuserCreator name.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForVentilationDiffuserCreator : IVentilationEquipmentCreator
    {
        /// <summary>
        /// Set once in the constructor and used by both Create and EquipmentType.
        /// </summary>
        private readonly IVentilationEquipmentCreator __item0;

        private readonly ILogger _logger;

        internal CallLoggerForVentilationDiffuserCreator(IVentilationEquipmentCreator __value, ILogger logger)
        {
            // Both null checks run before either field is set, so the wrapper never holds only one
            // of its two dependencies.
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        public Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<Eldeza.RepositoryCommands.Base.EmptyOutput> Create(Eldeza.ModelsRepository.Products.IProduct product, Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<EquipmentConnection> connections, Eldeza.Ventilation.Commands.EquipmentCreationParameters parameters)
        {
            // This label, not the runtime type of __item0, is what identifies the call in every
            // entry this method writes.
            const string __methodName = "Eldeza.Ventilation.CommandHandlers.EquipmentCreators.VentilationDiffuserCreator.Create";
            var __arguments = new System.Text.StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.Products.IProduct product = {product} ");
            // The connections argument is logged as fixed text, never as the list's items.
            __arguments.Append("Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Eldeza.Ventilation.CommandHandlers.EquipmentConnection> connections = RefLike type without ToString() method ");
            __arguments.Append($"Eldeza.Ventilation.Commands.EquipmentCreationParameters parameters = {parameters} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            // Timing starts only after the argument text has been built and logged.
            Stopwatch __stopwatch = Stopwatch.StartNew();
            try
            {
                // The product, connections and parameters passed in go to the inner creator
                // exactly as received.
                var __returnValue = __item0.Create(product, connections, parameters);
                __stopwatch.Stop();
                // The return value is logged through a placeholder, so what appears depends on how
                // the logger renders that object.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (Exception exception)
            {
                // No elapsed time is logged for a throwing call, because the stopwatch is only
                // read on the success path.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }

        public Eldeza.Ventilation.Commands.VentilationEquipmentType EquipmentType
        {
            get
            {
                // Labels the accessor under the VentilationDiffuserCreator name.
                const string __methodName = "Eldeza.Ventilation.CommandHandlers.EquipmentCreators.VentilationDiffuserCreator.get_EquipmentType";
                var __arguments = new System.Text.StringBuilder();
                // Logs the entry with an empty argument string, since the getter takes no input.
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
                Stopwatch __stopwatch = Stopwatch.StartNew();
                try
                {
                    // Forwards to the inner creator, so this wrapper reports the equipment type
                    // that the inner creator reports.
                    var __returnValue = __item0.EquipmentType;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
                    return __returnValue;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                    throw;
                }
            }
        }
    }

    /// <summary>
    /// Logging decorator whose entries are labelled VentilationDuckCreator. Behaviour for callers
    /// is that of the instance passed in, plus Debug and Warning entries.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForVentilationDuckCreator : IVentilationEquipmentCreator
    {
        /// <summary>
        /// The inner creator; all work in Create and EquipmentType is delegated to it.
        /// </summary>
        private readonly IVentilationEquipmentCreator __item0;

        private readonly ILogger _logger;

        internal CallLoggerForVentilationDuckCreator(IVentilationEquipmentCreator __value, ILogger logger)
        {
            // Checks the inner creator first, then the logger.
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        public Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<Eldeza.RepositoryCommands.Base.EmptyOutput> Create(Eldeza.ModelsRepository.Products.IProduct product, Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<EquipmentConnection> connections, Eldeza.Ventilation.Commands.EquipmentCreationParameters parameters)
        {
            // Fixed label, so two wrappers of this class around different creators write identical
            // method names.
            const string __methodName = "Eldeza.Ventilation.CommandHandlers.EquipmentCreators.VentilationDuckCreator.Create";
            var __arguments = new System.Text.StringBuilder();
            // Formatting runs outside the try block, so a failure here escapes without the Warning
            // entry.
            __arguments.Append($"Eldeza.ModelsRepository.Products.IProduct product = {product} ");
            __arguments.Append("Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Eldeza.Ventilation.CommandHandlers.EquipmentConnection> connections = RefLike type without ToString() method ");
            __arguments.Append($"Eldeza.Ventilation.Commands.EquipmentCreationParameters parameters = {parameters} ");
            // The entry log is written before timing starts.
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            Stopwatch __stopwatch = Stopwatch.StartNew();
            try
            {
                // The result goes back to the caller unchanged.
                var __returnValue = __item0.Create(product, connections, parameters);
                __stopwatch.Stop();
                // Success entry: method name, result and whole elapsed milliseconds, in that
                // order.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (Exception exception)
            {
                // Warning entry written before the rethrow.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }

        public Eldeza.Ventilation.Commands.VentilationEquipmentType EquipmentType
        {
            get
            {
                // Labels the getter under the VentilationDuckCreator name.
                const string __methodName = "Eldeza.Ventilation.CommandHandlers.EquipmentCreators.VentilationDuckCreator.get_EquipmentType";
                var __arguments = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
                Stopwatch __stopwatch = Stopwatch.StartNew();
                try
                {
                    // A fresh read on each access, logged each time.
                    var __returnValue = __item0.EquipmentType;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
                    return __returnValue;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                    throw;
                }
            }
        }
    }

    /// <summary>
    /// Logging decorator whose entries are labelled VentilationFixturesCreator. It otherwise
    /// follows the same call, log, time and rethrow steps as the other wrappers here.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForVentilationFixturesCreator : IVentilationEquipmentCreator
    {
        /// <summary>
        /// Holds the wrapped creator for the wrapper's lifetime.
        /// </summary>
        private readonly IVentilationEquipmentCreator __item0;

        private readonly ILogger _logger;

        internal CallLoggerForVentilationFixturesCreator(IVentilationEquipmentCreator __value, ILogger logger)
        {
            // Null checks on both constructor arguments precede the field assignments.
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        public Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<Eldeza.RepositoryCommands.Base.EmptyOutput> Create(Eldeza.ModelsRepository.Products.IProduct product, Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<EquipmentConnection> connections, Eldeza.Ventilation.Commands.EquipmentCreationParameters parameters)
        {
            // Label written into every entry from this Create.
            const string __methodName = "Eldeza.Ventilation.CommandHandlers.EquipmentCreators.VentilationFixturesCreator.Create";
            var __arguments = new System.Text.StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.Products.IProduct product = {product} ");
            // Only the fixed connections text is logged, whatever list is passed in.
            __arguments.Append("Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Eldeza.Ventilation.CommandHandlers.EquipmentConnection> connections = RefLike type without ToString() method ");
            __arguments.Append($"Eldeza.Ventilation.Commands.EquipmentCreationParameters parameters = {parameters} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            // From here to the Stop call, only the inner Create is timed.
            Stopwatch __stopwatch = Stopwatch.StartNew();
            try
            {
                // The inner call's result is returned as is.
                var __returnValue = __item0.Create(product, connections, parameters);
                __stopwatch.Stop();
                // For example, a 3.9 ms inner call is logged with an ElapsedTime of 3.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (Exception exception)
            {
                // The exception object is passed to the logger as its own argument.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }

        public Eldeza.Ventilation.Commands.VentilationEquipmentType EquipmentType
        {
            get
            {
                // Accessor label under the VentilationFixturesCreator name.
                const string __methodName = "Eldeza.Ventilation.CommandHandlers.EquipmentCreators.VentilationFixturesCreator.get_EquipmentType";
                var __arguments = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
                Stopwatch __stopwatch = Stopwatch.StartNew();
                try
                {
                    // The type comes from the inner creator on every read.
                    var __returnValue = __item0.EquipmentType;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
                    return __returnValue;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                    throw;
                }
            }
        }
    }

    /// <summary>
    /// Implements both IVentilationLinearEquipmentCreator and IVentilationEquipmentCreator, so it
    /// can stand in where either interface is expected. Create and EquipmentType are forwarded
    /// through __item0.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForVentilationLinearEquipmentCreator : IVentilationLinearEquipmentCreator, IVentilationEquipmentCreator
    {
        /// <summary>
        /// Refers to the constructor's object, viewed as IVentilationEquipmentCreator.
        /// </summary>
        private readonly IVentilationEquipmentCreator __item0;

        /// <summary>
        /// Refers to that same object, viewed as IVentilationLinearEquipmentCreator.
        /// </summary>
        private readonly IVentilationLinearEquipmentCreator __item1;

        private readonly ILogger _logger;

        /// <summary>
        /// Takes object, not an interface type, because the instance is cast to two interfaces.
        /// This is the only wrapper here whose argument type does not by itself guarantee a usable
        /// inner creator.
        /// </summary>
        internal CallLoggerForVentilationLinearEquipmentCreator(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            // _logger is assigned before the casts, but if a cast fails the constructor throws and
            // no wrapper is produced.
            _logger = logger;
            // An explicit cast throws InvalidCastException when the object does not implement
            // IVentilationEquipmentCreator.
            __item0 = (IVentilationEquipmentCreator) __value;
            // The second cast checks the other interface. Both must succeed for construction to
            // complete.
            __item1 = (IVentilationLinearEquipmentCreator) __value;
        }

        public Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<Eldeza.RepositoryCommands.Base.EmptyOutput> Create(Eldeza.ModelsRepository.Products.IProduct product, Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<EquipmentConnection> connections, Eldeza.Ventilation.Commands.EquipmentCreationParameters parameters)
        {
            // Labels entries with the VentilationLinearEquipmentCreator name.
            const string __methodName = "Eldeza.Ventilation.CommandHandlers.EquipmentCreators.VentilationLinearEquipmentCreator.Create";
            var __arguments = new System.Text.StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.Products.IProduct product = {product} ");
            __arguments.Append("Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Eldeza.Ventilation.CommandHandlers.EquipmentConnection> connections = RefLike type without ToString() method ");
            __arguments.Append($"Eldeza.Ventilation.Commands.EquipmentCreationParameters parameters = {parameters} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            Stopwatch __stopwatch = Stopwatch.StartNew();
            try
            {
                // Create goes through the IVentilationEquipmentCreator view of the wrapped object.
                var __returnValue = __item0.Create(product, connections, parameters);
                __stopwatch.Stop();
                // The result and whole elapsed milliseconds are logged together at Debug.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (Exception exception)
            {
                // Thrown exceptions are logged at Warning and then rethrown unchanged.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }

        public Eldeza.Ventilation.Commands.VentilationEquipmentType EquipmentType
        {
            get
            {
                // Accessor label for the linear creator's getter.
                const string __methodName = "Eldeza.Ventilation.CommandHandlers.EquipmentCreators.VentilationLinearEquipmentCreator.get_EquipmentType";
                var __arguments = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
                Stopwatch __stopwatch = Stopwatch.StartNew();
                try
                {
                    // EquipmentType is also read through __item0, the IVentilationEquipmentCreator
                    // view.
                    var __returnValue = __item0.EquipmentType;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
                    return __returnValue;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                    throw;
                }
            }
        }
    }

    /// <summary>
    /// Logging decorator whose entries are labelled VentilationPlugCreator. Results and exceptions
    /// pass through unchanged.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForVentilationPlugCreator : IVentilationEquipmentCreator
    {
        /// <summary>
        /// The wrapped creator, fixed at construction.
        /// </summary>
        private readonly IVentilationEquipmentCreator __item0;

        private readonly ILogger _logger;

        internal CallLoggerForVentilationPlugCreator(IVentilationEquipmentCreator __value, ILogger logger)
        {
            // The wrapped creator is checked before the logger, and both are checked before any
            // assignment.
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        public Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<Eldeza.RepositoryCommands.Base.EmptyOutput> Create(Eldeza.ModelsRepository.Products.IProduct product, Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<EquipmentConnection> connections, Eldeza.Ventilation.Commands.EquipmentCreationParameters parameters)
        {
            // The label written into both Create entries.
            const string __methodName = "Eldeza.Ventilation.CommandHandlers.EquipmentCreators.VentilationPlugCreator.Create";
            var __arguments = new System.Text.StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.Products.IProduct product = {product} ");
            // Connections always appear as the same fixed text in the argument string.
            __arguments.Append("Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Eldeza.Ventilation.CommandHandlers.EquipmentConnection> connections = RefLike type without ToString() method ");
            __arguments.Append($"Eldeza.Ventilation.Commands.EquipmentCreationParameters parameters = {parameters} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            // Started after the argument text is logged.
            Stopwatch __stopwatch = Stopwatch.StartNew();
            try
            {
                // Arguments are forwarded in the order received.
                var __returnValue = __item0.Create(product, connections, parameters);
                __stopwatch.Stop();
                // Elapsed time is read after Stop, so the logged value reflects only the inner
                // call.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (Exception exception)
            {
                // Warning entry for any exception from the inner Create.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }

        public Eldeza.Ventilation.Commands.VentilationEquipmentType EquipmentType
        {
            get
            {
                // Accessor label under the VentilationPlugCreator name.
                const string __methodName = "Eldeza.Ventilation.CommandHandlers.EquipmentCreators.VentilationPlugCreator.get_EquipmentType";
                var __arguments = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
                Stopwatch __stopwatch = Stopwatch.StartNew();
                try
                {
                    // Reads the inner value again on every access.
                    var __returnValue = __item0.EquipmentType;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
                    return __returnValue;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                    throw;
                }
            }
        }
    }

    /// <summary>
    /// Logging decorator whose entries are labelled VentilationSystemEnterCreator. Its steps match
    /// those of the other single-interface wrappers.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForVentilationSystemEnterCreator : IVentilationEquipmentCreator
    {
        /// <summary>
        /// Target of all forwarded calls.
        /// </summary>
        private readonly IVentilationEquipmentCreator __item0;

        private readonly ILogger _logger;

        internal CallLoggerForVentilationSystemEnterCreator(IVentilationEquipmentCreator __value, ILogger logger)
        {
            // Null checks on the inner creator and the logger come before any assignment.
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        public Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<Eldeza.RepositoryCommands.Base.EmptyOutput> Create(Eldeza.ModelsRepository.Products.IProduct product, Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<EquipmentConnection> connections, Eldeza.Ventilation.Commands.EquipmentCreationParameters parameters)
        {
            // The label used for both the entry and the result logs of Create.
            const string __methodName = "Eldeza.Ventilation.CommandHandlers.EquipmentCreators.VentilationSystemEnterCreator.Create";
            var __arguments = new System.Text.StringBuilder();
            // The product's ToString output is embedded in the argument text, with an empty value
            // when product is null.
            __arguments.Append($"Eldeza.ModelsRepository.Products.IProduct product = {product} ");
            __arguments.Append("Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Eldeza.Ventilation.CommandHandlers.EquipmentConnection> connections = RefLike type without ToString() method ");
            __arguments.Append($"Eldeza.Ventilation.Commands.EquipmentCreationParameters parameters = {parameters} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            // Times the inner Create only.
            Stopwatch __stopwatch = Stopwatch.StartNew();
            try
            {
                // The inner creator's output is returned without inspection.
                var __returnValue = __item0.Create(product, connections, parameters);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (Exception exception)
            {
                // Logs the exception at Warning, then the next line rethrows it.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }

        public Eldeza.Ventilation.Commands.VentilationEquipmentType EquipmentType
        {
            get
            {
                // Accessor label under the VentilationSystemEnterCreator name.
                const string __methodName = "Eldeza.Ventilation.CommandHandlers.EquipmentCreators.VentilationSystemEnterCreator.get_EquipmentType";
                var __arguments = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
                Stopwatch __stopwatch = Stopwatch.StartNew();
                try
                {
                    // Value taken from the inner creator each time the getter runs.
                    var __returnValue = __item0.EquipmentType;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
                    return __returnValue;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                    throw;
                }
            }
        }
    }

    /// <summary>
    /// Logging decorator whose entries are labelled VentilationTeeCreator, the last of the wrappers
    /// in this namespace.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForVentilationTeeCreator : IVentilationEquipmentCreator
    {
        /// <summary>
        /// The wrapped creator for this decorator.
        /// </summary>
        private readonly IVentilationEquipmentCreator __item0;

        private readonly ILogger _logger;

        internal CallLoggerForVentilationTeeCreator(IVentilationEquipmentCreator __value, ILogger logger)
        {
            // Checks the wrapped creator first, then the logger, before any field is set.
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        public Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<Eldeza.RepositoryCommands.Base.EmptyOutput> Create(Eldeza.ModelsRepository.Products.IProduct product, Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<EquipmentConnection> connections, Eldeza.Ventilation.Commands.EquipmentCreationParameters parameters)
        {
            // Fixed label for Create entries.
            const string __methodName = "Eldeza.Ventilation.CommandHandlers.EquipmentCreators.VentilationTeeCreator.Create";
            var __arguments = new System.Text.StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.Products.IProduct product = {product} ");
            // Fixed connections text, independent of the list passed in.
            __arguments.Append("Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Eldeza.Ventilation.CommandHandlers.EquipmentConnection> connections = RefLike type without ToString() method ");
            __arguments.Append($"Eldeza.Ventilation.Commands.EquipmentCreationParameters parameters = {parameters} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            // Timing excludes formatting and the entry log.
            Stopwatch __stopwatch = Stopwatch.StartNew();
            try
            {
                // Forwards the call and keeps the result for logging and return.
                var __returnValue = __item0.Create(product, connections, parameters);
                __stopwatch.Stop();
                // The whole-millisecond duration is logged with the result.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (Exception exception)
            {
                // Warning entry before the same exception is rethrown.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }

        public Eldeza.Ventilation.Commands.VentilationEquipmentType EquipmentType
        {
            get
            {
                // Accessor label under the VentilationTeeCreator name.
                const string __methodName = "Eldeza.Ventilation.CommandHandlers.EquipmentCreators.VentilationTeeCreator.get_EquipmentType";
                var __arguments = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
                Stopwatch __stopwatch = Stopwatch.StartNew();
                try
                {
                    // Reads the inner creator's value, writing two Debug entries when the read
                    // succeeds.
                    var __returnValue = __item0.EquipmentType;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
                    return __returnValue;
                }
                catch (Exception exception)
                {
                    // Any exception from the inner getter is logged here before it propagates.
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                    throw;
                }
            }
        }
    }


    #endregion Generated Code From Nuget Package 'Eldeza.Interceptors'
}
