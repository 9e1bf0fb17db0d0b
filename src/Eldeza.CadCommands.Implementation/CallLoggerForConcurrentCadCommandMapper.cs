/*
 * Wraps another IConcurrentCadCommandMapper and forwards each call to it unchanged. Each call and
 * its arguments are logged at Debug level, followed by the elapsed milliseconds when the call
 * returns, or by the exception at Warning level before it is rethrown. It keeps no state beyond
 * the wrapped mapper and the logger, so the rules on call order and locking are those of the
 * wrapped mapper. Every method follows the same pattern: build the argument text, log it, time the
 * forwarded call and handle failure.
 */
using Prisarix.Common.Logging;
using Prisarix.CadInterop.Commands;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;

namespace Eldeza.CadCommands.Implementation
{
    /// <summary>
    /// DebuggerStepThrough lets the debugger step over these forwarding methods instead of stopping
    /// in them.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentCadCommandMapper : IConcurrentCadCommandMapper
    {
        /// <summary>
        /// Receives every call after it is logged; set once in the constructor.
        /// </summary>
        private readonly IConcurrentCadCommandMapper __item0;
        private readonly ILogger _logger;
    
        internal CallLoggerForConcurrentCadCommandMapper(IConcurrentCadCommandMapper __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);
    
            _logger = logger;
            __item0 = __value;
        }
    
        public void AddDescription(string group,string name,string description,ModalCadCommandType type)
        {
            // The logged method name is fixed text naming the concrete mapper, not this wrapper.
            // Both AddCommand overloads log the same name, so only the argument text tells them
            // apart.
            const string methodName = "Eldeza.CadCommands.Implementation.ConcurrentCadCommandMapper.AddDescription";
    
            // The argument text is built on every call, whatever the log level. Interpolation
            // renders each value with its ToString, so a null string shows as empty and a defined
            // enum value shows as its name.
            StringBuilder argumentsBuilder = new StringBuilder();
            argumentsBuilder.Append($"string group = {group} ");
            argumentsBuilder.Append($"string name = {name} ");
            argumentsBuilder.Append($"string description = {description} ");
            argumentsBuilder.Append($"Prisarix.CadInterop.Commands.ModalCadCommandType type = {type} ");
    
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
    
            // Started after the call is logged, so the measured time covers only the forwarded
            // call.
            var stopwatch = Stopwatch.StartNew();
    
            try
            {
                __item0.AddDescription(group,name,description,type);
    
                // Stopped before the return is logged; a failing call logs no elapsed time.
                stopwatch.Stop();
                // ElapsedMilliseconds is truncated to whole milliseconds, so a call shorter than
                // one millisecond logs 0.
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                // Logged at Warning and rethrown with a bare throw, which keeps the original stack
                // trace, so callers see the wrapped mapper's exception unchanged.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        
        public void AddCommand(SessionCadCommand command)
        {
            const string methodName = "Eldeza.CadCommands.Implementation.ConcurrentCadCommandMapper.AddCommand";
    
            StringBuilder argumentsBuilder = new StringBuilder();
            // The session command is rendered through its own ToString.
            argumentsBuilder.Append($"Prisarix.CadInterop.Commands.SessionCadCommand command = {command} ");
    
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
    
            var stopwatch = Stopwatch.StartNew();
    
            try
            {
                __item0.AddCommand(command);
    
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        
        public void AddCommand(ModalCadCommand command)
        {
            const string methodName = "Eldeza.CadCommands.Implementation.ConcurrentCadCommandMapper.AddCommand";
    
            StringBuilder argumentsBuilder = new StringBuilder();
            // Differs from the session overload only in the parameter type written into the
            // argument text.
            argumentsBuilder.Append($"Prisarix.CadInterop.Commands.ModalCadCommand command = {command} ");
    
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
    
            var stopwatch = Stopwatch.StartNew();
    
            try
            {
                __item0.AddCommand(command);
    
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        
        public void RemoveCommand(ModalCadCommand command)
        {
            const string methodName = "Eldeza.CadCommands.Implementation.ConcurrentCadCommandMapper.RemoveCommand";
    
            StringBuilder argumentsBuilder = new StringBuilder();
            argumentsBuilder.Append($"Prisarix.CadInterop.Commands.ModalCadCommand command = {command} ");
    
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
    
            var stopwatch = Stopwatch.StartNew();
    
            try
            {
                __item0.RemoveCommand(command);
    
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        
        public void RegisterCommands(Prisarix.CadInterop.Commands.CadCommandManager commandManager)
        {
            const string methodName = "Eldeza.CadCommands.Implementation.ConcurrentCadCommandMapper.RegisterCommands";
    
            StringBuilder argumentsBuilder = new StringBuilder();
            // The command manager itself is not rendered; the same fixed text is logged here and
            // in DeregisterCommands.
            argumentsBuilder.Append($"Prisarix.CadInterop.Commands.CadCommandManager commandManager = RefLike type without ToString() method ");
    
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
    
            var stopwatch = Stopwatch.StartNew();
    
            try
            {
                __item0.RegisterCommands(commandManager);
    
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        
        public void DeregisterCommands(Prisarix.CadInterop.Commands.CadCommandManager commandManager)
        {
            const string methodName = "Eldeza.CadCommands.Implementation.ConcurrentCadCommandMapper.DeregisterCommands";
    
            StringBuilder argumentsBuilder = new StringBuilder();
            argumentsBuilder.Append($"Prisarix.CadInterop.Commands.CadCommandManager commandManager = RefLike type without ToString() method ");
    
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
    
            var stopwatch = Stopwatch.StartNew();
    
            try
            {
                __item0.DeregisterCommands(commandManager);
    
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
}
