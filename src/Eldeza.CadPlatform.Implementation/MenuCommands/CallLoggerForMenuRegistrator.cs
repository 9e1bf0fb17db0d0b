/*
 * Logging proxy around a menu registrator. Registering and deregistering menus each log their
 * arguments at debug level, time the inner call, and log the elapsed milliseconds on return. On an
 * exception they log a warning and rethrow. Calls are forwarded unchanged to the one wrapped
 * registrator.
 */
using Eldeza.CadPlatform.Implementation.CadObjectInheritors;
using Prisarix.CadInterop.EditorContextMenu;

namespace Eldeza.CadPlatform.Implementation.MenuCommands
{
    [System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForMenuRegistrator : global::Eldeza.CadPlatform.Implementation.MenuCommands.IMenuRegistrator
    {
        private readonly global::Eldeza.CadPlatform.Implementation.MenuCommands.IMenuRegistrator _item0;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
        internal CallLoggerForMenuRegistrator(global::Eldeza.CadPlatform.Implementation.MenuCommands.IMenuRegistrator __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            this._item0 = __value;
        }
        public void RegisterMenus(global::Prisarix.CadInterop.EditorContextMenu.EditorUIContextMenuManager menuManager, global::Eldeza.CadPlatform.Implementation.CadObjectInheritors.CadRegistrationData registrationData)
        {
            // Names the wrapped MenuRegistrator method, not this proxy, so log lines point at the
            // real implementation.
            const string __methodName = "Eldeza.CadPlatform.Implementation.MenuCommands.MenuRegistrator.RegisterMenus";
            System.Text.StringBuilder __args = new System.Text.StringBuilder();
            // The menu manager is never formatted; only fixed text is logged for it.
            __args.Append($"Prisarix.CadInterop.EditorContextMenu.EditorUIContextMenuManager {nameof(menuManager)} = RefLike type without ToString() method ");
            // registrationData is written through its ToString, so what appears depends on
            // CadRegistrationData, and a null value prints as empty text.
            __args.Append($"Eldeza.CadPlatform.Implementation.CadObjectInheritors.CadRegistrationData {nameof(registrationData)} = {registrationData} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __args.ToString());
            // Timing starts after the argument log and stops before the return log, so it measures
            // only the inner call.
            global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this._item0.RegisterMenus(menuManager, registrationData);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (Exception __exception)
            {
                // Warns with the exception as a structured value, then rethrows it with its stack
                // trace intact; no elapsed time is logged on this path.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        /// <summary>
        /// Deregistration logs only the manager placeholder, since it takes no other argument.
        /// </summary>
        public void DeregisterMenus(global::Prisarix.CadInterop.EditorContextMenu.EditorUIContextMenuManager menuManager)
        {
            const string __methodName = "Eldeza.CadPlatform.Implementation.MenuCommands.MenuRegistrator.DeregisterMenus";
            System.Text.StringBuilder __args = new System.Text.StringBuilder();
            __args.Append($"Prisarix.CadInterop.EditorContextMenu.EditorUIContextMenuManager {nameof(menuManager)} = RefLike type without ToString() method ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __args.ToString());
            global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this._item0.DeregisterMenus(menuManager);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (Exception __exception)
            {
                // Same failure path as registration: a warning, then a rethrow.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
    }
}
