/*
 * Logging proxy around a context-menu implementation. Each method writes its arguments at debug
 * level, times the inner call with a stopwatch, and logs the return value and elapsed
 * milliseconds. On an exception it logs a warning and rethrows. Both GetContextMenu overloads and
 * OnCommand share this shape and forward their arguments unchanged to the single wrapped instance.
 */
using Prisarix.CadInterop.EditorContextMenu;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Logging;

namespace Eldeza.CadPlatform.Implementation.MenuCommands
{
    [System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForCadEditorUIContextMenu : global::Prisarix.CadInterop.EditorContextMenu.IEditorUIContextMenu
    {
        private readonly global::Prisarix.CadInterop.EditorContextMenu.IEditorUIContextMenu _item0;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
        /// <summary>
        /// Both dependencies are required, and the proxy keeps the wrapped menu and the logger in
        /// readonly fields.
        /// </summary>
        internal CallLoggerForCadEditorUIContextMenu(global::Prisarix.CadInterop.EditorContextMenu.IEditorUIContextMenu __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            this._item0 = __value;
        }
        public global::Prisarix.CadInterop.EditorContextMenu.IContextMenu GetContextMenu(global::Prisarix.CadInterop.CadEnvironment cadEnvironment, global::Prisarix.CadInterop.Objects.Primitives.ObjectId[] objIds)
        {
            // The logged name is the wrapped class's method, so log entries read as calls to
            // CadEditorUIContextMenu rather than to this proxy.
            const string __methodName = "Eldeza.CadPlatform.Implementation.MenuCommands.CadEditorUIContextMenu.GetContextMenu";
            // The argument text is built on every call, whatever the logger's level.
            System.Text.StringBuilder __args = new System.Text.StringBuilder();
            // The environment is not formatted; fixed text stands in its place in the log.
            __args.Append($"Prisarix.CadInterop.CadEnvironment {nameof(cadEnvironment)} = RefLike type without ToString() method ");
            // An array in an interpolated string prints its type name, not its ids, so this shows
            // only that an array was passed.
            __args.Append($"Prisarix.CadInterop.Objects.Primitives.ObjectId[] {nameof(objIds)} = {objIds} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __args.ToString());
            // Started after the call log, so the elapsed time covers only the inner call.
            global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                global::Prisarix.CadInterop.EditorContextMenu.IContextMenu returnValue = this._item0.GetContextMenu(cadEnvironment, objIds);
                // Stopped before the return value is logged, so the logging time stays out of the
                // measurement.
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, returnValue, __stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (Exception __exception)
            {
                // Elapsed time is not logged on failure, and the bare throw keeps the original
                // stack trace.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        /// <summary>
        /// Same pattern as the overload above, with the subentity paths added to the argument text;
        /// the jagged array also prints only as its type name.
        /// </summary>
        public global::Prisarix.CadInterop.EditorContextMenu.IContextMenu GetContextMenu(global::Prisarix.CadInterop.CadEnvironment cadEnvironment, global::Prisarix.CadInterop.Objects.Primitives.ObjectId[] objIds, global::Prisarix.CadInterop.Objects.Primitives.FullSubentityPath[][] fullSubentPaths)
        {
            const string __methodName = "Eldeza.CadPlatform.Implementation.MenuCommands.CadEditorUIContextMenu.GetContextMenu";
            System.Text.StringBuilder __args = new System.Text.StringBuilder();
            __args.Append($"Prisarix.CadInterop.CadEnvironment {nameof(cadEnvironment)} = RefLike type without ToString() method ");
            __args.Append($"Prisarix.CadInterop.Objects.Primitives.ObjectId[] {nameof(objIds)} = {objIds} ");
            __args.Append($"Prisarix.CadInterop.Objects.Primitives.FullSubentityPath[][] {nameof(fullSubentPaths)} = {fullSubentPaths} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __args.ToString());
            global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                global::Prisarix.CadInterop.EditorContextMenu.IContextMenu returnValue = this._item0.GetContextMenu(cadEnvironment, objIds, fullSubentPaths);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, returnValue, __stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        public void OnCommand(global::Prisarix.CadInterop.CadEnvironment cadEnvironment, uint cmdIndex)
        {
            const string __methodName = "Eldeza.CadPlatform.Implementation.MenuCommands.CadEditorUIContextMenu.OnCommand";
            System.Text.StringBuilder __args = new System.Text.StringBuilder();
            __args.Append($"Prisarix.CadInterop.CadEnvironment {nameof(cadEnvironment)} = RefLike type without ToString() method ");
            // cmdIndex is a number, so its actual value does appear in the log.
            __args.Append($"uint {nameof(cmdIndex)} = {cmdIndex} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __args.ToString());
            global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this._item0.OnCommand(cadEnvironment, cmdIndex);
                __stopwatch.Stop();
                // OnCommand returns nothing, so only the elapsed time is logged.
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
    }
}
