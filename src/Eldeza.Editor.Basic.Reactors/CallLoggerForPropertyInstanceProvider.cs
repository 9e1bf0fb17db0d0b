/*
 * Wraps an IPropertyInstanceProvider so each GetPropertyInstance call is logged and timed. The
 * constructor takes the provider already typed and keeps it with a logger. The method logs both
 * arguments at debug level, calls the wrapped provider, logs the returned instance and elapsed
 * milliseconds, and returns that instance; exceptions are logged as warnings and rethrown.
 */
namespace Eldeza.Editor.Basic.Reactors
{
    namespace PropertyChanging
    {
        [global::System.Diagnostics.DebuggerStepThroughAttribute]
        [Eldeza.Interceptors.InterceptorProxyClass]
        internal sealed class CallLoggerForPropertyInstanceProvider : global::Eldeza.Editor.Basic.Reactors.PropertyChanging.IPropertyInstanceProvider
        {
            internal CallLoggerForPropertyInstanceProvider(global::Eldeza.Editor.Basic.Reactors.PropertyChanging.IPropertyInstanceProvider __value, global::Prisarix.Common.Logging.ILogger logger)
            {
                // Null provider or logger is rejected before anything is stored.
                global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
                global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

                _logger = logger;
                // The parameter already has the interface type, so this cast cannot fail.
                __item0 = (global::Eldeza.Editor.Basic.Reactors.PropertyChanging.IPropertyInstanceProvider)__value;
            }

            private readonly global::Eldeza.Editor.Basic.Reactors.PropertyChanging.IPropertyInstanceProvider __item0;
            private readonly global::Prisarix.Common.Logging.ILogger _logger;

            public global::Eldeza.ModelsRepository.ObjectsProperties.IPropertyInstance GetPropertyInstance(global::Eldeza.ModelsRepository.Connection.RepositoryWriteAccess access, global::Eldeza.ModelsRepository.DataProvider.InstanceFieldId instanceFieldId)

            {
                const string __methodName = "Eldeza.Editor.Basic.Reactors.PropertyChanging.PropertyInstanceProvider.GetPropertyInstance";

                var __argumentsBuilder = new global::System.Text.StringBuilder();
                // Each argument is formatted through its ToString into one text block before Debug
                // is called, regardless of log level; null arguments appear as empty text.
                __argumentsBuilder.Append(@$"global::Eldeza.ModelsRepository.Connection.RepositoryWriteAccess access = {access} ") ;
                __argumentsBuilder.Append(@$"global::Eldeza.ModelsRepository.DataProvider.InstanceFieldId instanceFieldId = {instanceFieldId} ");
                _logger.Debug(@"{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
                var __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // The stopwatch measures only this call, and the returned instance is both
                    // logged as ReturnValue and returned unchanged.
                    var __result = __item0.GetPropertyInstance(access, instanceFieldId);
                    __stopWatch.Stop();
                    _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopWatch.ElapsedMilliseconds);
                    return __result;
                }
                catch(global::System.Exception __exception)
                {
                    // The exception is logged with its details and rethrown with its original
                    // stack trace; no timing is logged for a failed call.
                    _logger.Warning(@"{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }
    }
}
