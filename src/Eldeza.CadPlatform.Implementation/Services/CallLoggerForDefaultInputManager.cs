/*
 * Wraps another IInputManagerDelegate and forwards every call to it unchanged, logging around each
 * one. Each method builds a text of its arguments and logs it at Debug, then starts a stopwatch
 * and calls the wrapped delegate with the same arguments and out parameters. It then logs the
 * result and the elapsed milliseconds at Debug; if the call throws, it logs a Warning with the
 * exception and rethrows it. Log entries carry fixed names under DefaultInputManager rather than
 * the name of this class.
 */
#nullable enable

using System;
using System.Diagnostics;
using System.Text;

using Eldeza.CadPlatform.Services;
using Eldeza.Interceptors;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Common;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Common;

using InputManager = Prisarix.CadInterop.Services.InputManager;

namespace Eldeza.CadPlatform.Implementation.Services
{
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these wrappers, so stepping into a call
    /// lands in the wrapped delegate.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForDefaultInputManager : IInputManagerDelegate
    {
        /// <summary>
        /// The delegate every call is forwarded to; its results and out values are handed back as
        /// they are.
        /// </summary>
        private readonly IInputManagerDelegate __value;
        /// <summary>
        /// Receives Debug entries for calls and returns, and Warning entries for exceptions.
        /// </summary>
        private readonly ILogger _logger;

        internal CallLoggerForDefaultInputManager(IInputManagerDelegate __value, ILogger logger)
        {
            // Both dependencies are required; a null one throws before any field is set.
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);

            _logger = logger;
            // The this. prefix is needed because the parameter has the same name as the field.
            this.__value = __value;
        }

        /// <summary>
        /// The out values point and resultMonitorData come straight from the wrapped call; only the
        /// bool result is logged, not the picked point.
        /// </summary>
        public bool TryGetPoint(InputManager inputManager, CadDocumentCookie documentCookie, double scale, Position3D startPoint, string prompt, out Position3D point, out MonitorData resultMonitorData)
        {
            // The overload without startPoint uses the same name, so the two can be told apart in
            // the log only by their argument text.
            const string methodName = "Eldeza.CadPlatform.Implementation.Services.DefaultInputManager.TryGetPoint";
        
            var messageParameters = new StringBuilder();
            // The InputManager argument is always logged as a fixed placeholder text, because its
            // value is never formatted; every method here does the same.
            messageParameters.Append($"Prisarix.CadInterop.Services.InputManager inputManager = RefLike type without ToString() method ");
            // Interpolation calls ToString on each value, a null prompt appears as an empty
            // string, and a trailing space separates the entries.
            messageParameters.Append($"Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie documentCookie = {documentCookie} ");
            messageParameters.Append($"double scale = {scale} ");
            messageParameters.Append($"Prisarix.Common.ValueObjects.Common.Position3D startPoint = {startPoint} ");
            messageParameters.Append($"string prompt = {prompt} ");
            
            // The argument text is built and logged before the stopwatch starts, so its cost is
            // not counted in the elapsed time.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, messageParameters.ToString());
            
            // StartNew resets and starts the watch in one step, and the watch is stopped right
            // after the call, so the return log itself is not timed.
            var stopWatch = Stopwatch.StartNew();
            try
            {
                // point and resultMonitorData are passed as out, so the wrapped call must set them
                // before this method can return; if it throws, they are never used.
                var returnValue = __value.TryGetPoint(inputManager, documentCookie, scale, startPoint, prompt, out point, out resultMonitorData);
                
                stopWatch.Stop();
                // MethodName, ReturnValue and ElapsedTime are filled from the arguments in that
                // order; ElapsedMilliseconds is a whole number, so a call under one millisecond
                // logs 0.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopWatch.ElapsedMilliseconds);
                
                return returnValue;
            }
            catch (Exception ex)
            {
                // No elapsed time is logged on this path; the stopwatch is left running and then
                // discarded.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                // A bare throw keeps the original stack trace, so callers see the same exception
                // they would see without this wrapper.
                throw;
            }
        }

        /// <summary>
        /// Same flow as the overload above, but with no startPoint in the call or in the argument
        /// text.
        /// </summary>
        public bool TryGetPoint(InputManager inputManager, CadDocumentCookie documentCookie, double scale, string prompt, out Position3D point, out MonitorData resultMonitorData)
        {
            const string methodName = "Eldeza.CadPlatform.Implementation.Services.DefaultInputManager.TryGetPoint";
        
            var messageParameters = new StringBuilder();
            messageParameters.Append($"Prisarix.CadInterop.Services.InputManager inputManager = RefLike type without ToString() method ");
            messageParameters.Append($"Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie documentCookie = {documentCookie} ");
            messageParameters.Append($"double scale = {scale} ");
            // Four arguments are logged here, against five in the other overload.
            messageParameters.Append($"string prompt = {prompt} ");
            
            _logger.Debug("{MethodName} is called {Arguments}", methodName, messageParameters.ToString());
            
            var stopWatch = Stopwatch.StartNew();
            try
            {
                var returnValue = __value.TryGetPoint(inputManager, documentCookie, scale, prompt, out point, out resultMonitorData);
                
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopWatch.ElapsedMilliseconds);
                
                return returnValue;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        /// <summary>
        /// scale and startPoint are forwarded unchanged; the returned angle goes back through the
        /// out parameter and is not logged.
        /// </summary>
        public bool TryGetAngle(InputManager inputManager, double scale, Position3D startPoint, string prompt, out Angle angle)
        {
            const string methodName = "Eldeza.CadPlatform.Implementation.Services.DefaultInputManager.TryGetAngle";
        
            var messageParameters = new StringBuilder();
            messageParameters.Append($"Prisarix.CadInterop.Services.InputManager inputManager = RefLike type without ToString() method ");
            messageParameters.Append($"double scale = {scale} ");
            messageParameters.Append($"Prisarix.Common.ValueObjects.Common.Position3D startPoint = {startPoint} ");
            messageParameters.Append($"string prompt = {prompt} ");
            
            _logger.Debug("{MethodName} is called {Arguments}", methodName, messageParameters.ToString());
            
            var stopWatch = Stopwatch.StartNew();
            try
            {
                var returnValue = __value.TryGetAngle(inputManager, scale, startPoint, prompt, out angle);
                
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopWatch.ElapsedMilliseconds);
                
                return returnValue;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        /// <summary>
        /// The shortest angle overload: besides the placeholder, only prompt is logged.
        /// </summary>
        public bool TryGetAngle(InputManager inputManager, string prompt, out Angle angle)
        {
            const string methodName = "Eldeza.CadPlatform.Implementation.Services.DefaultInputManager.TryGetAngle";
        
            var messageParameters = new StringBuilder();
            messageParameters.Append($"Prisarix.CadInterop.Services.InputManager inputManager = RefLike type without ToString() method ");
            messageParameters.Append($"string prompt = {prompt} ");
            
            // Entries from this overload and from the four-argument TryGetAngle share one method
            // name.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, messageParameters.ToString());
            
            var stopWatch = Stopwatch.StartNew();
            try
            {
                var returnValue = __value.TryGetAngle(inputManager, prompt, out angle);
                
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopWatch.ElapsedMilliseconds);
                
                return returnValue;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        /// <summary>
        /// Returns a KeyWordStatus rather than a bool; the status is logged through the template,
        /// while the chosen keyWord is not logged.
        /// </summary>
        public KeyWordStatus TryGetKeyWord(InputManager inputManager, string prompt, string keyWords, TextInputOptions flags, out string keyWord)
        {
            const string methodName = "Eldeza.CadPlatform.Implementation.Services.DefaultInputManager.TryGetKeyWord";
        
            var messageParameters = new StringBuilder();
            messageParameters.Append($"Prisarix.CadInterop.Services.InputManager inputManager = RefLike type without ToString() method ");
            // prompt and keyWords are logged as plain text, and a null one appears empty.
            messageParameters.Append($"string prompt = {prompt} ");
            messageParameters.Append($"string keyWords = {keyWords} ");
            messageParameters.Append($"Prisarix.CadInterop.Services.TextInputOptions flags = {flags} ");
            
            _logger.Debug("{MethodName} is called {Arguments}", methodName, messageParameters.ToString());
            
            var stopWatch = Stopwatch.StartNew();
            try
            {
                // The status is returned as it came; this wrapper never maps or checks it.
                var returnValue = __value.TryGetKeyWord(inputManager, prompt, keyWords, flags, out keyWord);
                
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopWatch.ElapsedMilliseconds);
                
                return returnValue;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        /// <summary>
        /// Takes no prompt, so the logged arguments are the placeholder text alone; the entered
        /// text is not logged.
        /// </summary>
        public bool TryGetText(InputManager inputManager, out string text)
        {
            const string methodName = "Eldeza.CadPlatform.Implementation.Services.DefaultInputManager.TryGetText";
        
            var messageParameters = new StringBuilder();
            messageParameters.Append($"Prisarix.CadInterop.Services.InputManager inputManager = RefLike type without ToString() method ");
            
            _logger.Debug("{MethodName} is called {Arguments}", methodName, messageParameters.ToString());
            
            var stopWatch = Stopwatch.StartNew();
            try
            {
                var returnValue = __value.TryGetText(inputManager, out text);
                
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopWatch.ElapsedMilliseconds);
                
                return returnValue;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        /// <summary>
        /// Same pattern as TryGetAngle with a start point; the measured Distance stays in the out
        /// parameter and is not logged.
        /// </summary>
        public bool TryGetDistance(InputManager inputManager, double scale, Position3D startPoint, string prompt, out Distance distance)
        {
            const string methodName = "Eldeza.CadPlatform.Implementation.Services.DefaultInputManager.TryGetDistance";
        
            var messageParameters = new StringBuilder();
            // Every method repeats the same placeholder for InputManager, so different instances
            // cannot be told apart in the log.
            messageParameters.Append($"Prisarix.CadInterop.Services.InputManager inputManager = RefLike type without ToString() method ");
            messageParameters.Append($"double scale = {scale} ");
            messageParameters.Append($"Prisarix.Common.ValueObjects.Common.Position3D startPoint = {startPoint} ");
            messageParameters.Append($"string prompt = {prompt} ");
            
            _logger.Debug("{MethodName} is called {Arguments}", methodName, messageParameters.ToString());
            
            var stopWatch = Stopwatch.StartNew();
            try
            {
                var returnValue = __value.TryGetDistance(inputManager, scale, startPoint, prompt, out distance);
                
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopWatch.ElapsedMilliseconds);
                
                return returnValue;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        /// <summary>
        /// The parsed int goes only to the out parameter; the log shows only the bool result.
        /// </summary>
        public bool TryGetInt(InputManager inputManager, string prompt, out int result)
        {
            const string methodName = "Eldeza.CadPlatform.Implementation.Services.DefaultInputManager.TryGetInt";
        
            var messageParameters = new StringBuilder();
            messageParameters.Append($"Prisarix.CadInterop.Services.InputManager inputManager = RefLike type without ToString() method ");
            // Only the prompt is logged, and the prompt is the only value passed to the wrapped
            // call besides the InputManager.
            messageParameters.Append($"string prompt = {prompt} ");
            
            _logger.Debug("{MethodName} is called {Arguments}", methodName, messageParameters.ToString());
            
            var stopWatch = Stopwatch.StartNew();
            try
            {
                var returnValue = __value.TryGetInt(inputManager, prompt, out result);
                
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopWatch.ElapsedMilliseconds);
                
                return returnValue;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        /// <summary>
        /// Same as TryGetInt, for a double result.
        /// </summary>
        public bool TryGetReal(InputManager inputManager, string prompt, out double result)
        {
            const string methodName = "Eldeza.CadPlatform.Implementation.Services.DefaultInputManager.TryGetReal";
        
            var messageParameters = new StringBuilder();
            messageParameters.Append($"Prisarix.CadInterop.Services.InputManager inputManager = RefLike type without ToString() method ");
            messageParameters.Append($"string prompt = {prompt} ");
            
            _logger.Debug("{MethodName} is called {Arguments}", methodName, messageParameters.ToString());
            
            var stopWatch = Stopwatch.StartNew();
            try
            {
                var returnValue = __value.TryGetReal(inputManager, prompt, out result);
                
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopWatch.ElapsedMilliseconds);
                
                return returnValue;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        /// <summary>
        /// Print has no result, so its success entry uses a template without ReturnValue.
        /// </summary>
        public void Print(InputManager inputManager, string @string)
        {
            const string methodName = "Eldeza.CadPlatform.Implementation.Services.DefaultInputManager.Print";
        
            var messageParameters = new StringBuilder();
            messageParameters.Append($"Prisarix.CadInterop.Services.InputManager inputManager = RefLike type without ToString() method ");
            // The parameter is named @string because string is a keyword; its text is logged after
            // the label "string string".
            messageParameters.Append($"string string = {@string} ");
            
            _logger.Debug("{MethodName} is called {Arguments}", methodName, messageParameters.ToString());
            
            var stopWatch = Stopwatch.StartNew();
            try
            {
                // The string is passed through unchanged; this wrapper adds no output of its own
                // apart from the log.
                __value.Print(inputManager, @string);
                
                stopWatch.Stop();
                // Logged only when Print returns normally; a throw goes to the Warning below
                // instead.
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);
                
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
    }
}
