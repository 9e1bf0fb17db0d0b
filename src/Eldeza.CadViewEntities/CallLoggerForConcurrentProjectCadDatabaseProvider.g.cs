#nullable enable
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Common.Logging;

namespace Eldeza.CadViewEntities
{
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClass()]
    internal sealed partial class CallLoggerForConcurrentProjectCadDatabaseProvider : global::Eldeza.CadViewEntities.IConcurrentProjectDatabaseInMemoryProvider
    {
        readonly global::Eldeza.CadViewEntities.IConcurrentProjectDatabaseInMemoryProvider __item0;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        internal  CallLoggerForConcurrentProjectCadDatabaseProvider(global::Eldeza.CadViewEntities.IConcurrentProjectDatabaseInMemoryProvider __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;

            this.__item0 = (__value);
        }

        public global::Prisarix.CadInterop.Objects.Primitives.CadDatabaseId GetOrCreateDatabase(global::Prisarix.CadInterop.Services.DocManager databaseOpener)
        {
            var @__interceptorMethodName__ = "Eldeza.CadViewEntities.ConcurrentProjectCadDatabaseProvider.GetOrCreateDatabase";
            var @__interceptorArgumentBuilder__ = new global::System.Text.StringBuilder();
            @__interceptorArgumentBuilder__.Append("Prisarix.CadInterop.Services.DocManager databaseOpener = RefLike type without ToString() method ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", @__interceptorMethodName__, @__interceptorArgumentBuilder__.ToString());
    
            var @__interceptorStopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
           try
            {
                var @__interceptorReturnValue__ = __item0.GetOrCreateDatabase(databaseOpener);
                @__interceptorStopwatch__.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", @__interceptorMethodName__, @__interceptorReturnValue__, @__interceptorStopwatch__.ElapsedMilliseconds);
                return @__interceptorReturnValue__;
            }
            catch (global::System.Exception @__interceptorException__)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", @__interceptorMethodName__, @__interceptorException__);
                throw;
            }
        }

    }
}
#nullable restore
