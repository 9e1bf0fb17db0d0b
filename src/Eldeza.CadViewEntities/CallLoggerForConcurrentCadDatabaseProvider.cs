/*
 * Wraps an object that implements both IConcurrentCadDatabaseManager and
 * IConcurrentCadDatabaseProvider, and logs every call made through either interface. Each method
 * logs its name and arguments at debug level, times the forwarded call with a Stopwatch, and on
 * success logs the elapsed milliseconds and any result. If the call throws, the method logs a
 * warning and rethrows the exception unchanged. Both fields refer to the one wrapped object, cast
 * once in the constructor.
 */
using Eldeza.Core.Container.ProjectScope;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;

namespace Eldeza.CadViewEntities
{
    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForConcurrentCadDatabaseProvider : IConcurrentCadDatabaseManager , IConcurrentCadDatabaseProvider
    {
        /// <summary>
        /// Both fields hold the same object seen through different interfaces. DatabaseClosed goes
        /// through this one and GetOrCreateDatabase through the other.
        /// </summary>
        private readonly IConcurrentCadDatabaseManager __item0;
        private readonly IConcurrentCadDatabaseProvider __item1;
        private readonly Prisarix.Common.Logging.ILogger _logger;
        internal CallLoggerForConcurrentCadDatabaseProvider( object __value , Prisarix.Common.Logging.ILogger logger )
        {
            __value.ThrowIfNull( "__value" );
            logger.ThrowIfNull( "logger" );
            _logger = logger;
            // These casts throw InvalidCastException if the object lacks either interface, so a
            // wrapped instance must implement both, and a wrong object fails here rather than at
            // its first call.
            __item0 = (IConcurrentCadDatabaseManager)__value;
            __item1 = (IConcurrentCadDatabaseProvider)__value;
        }
        public void DatabaseClosed( Prisarix.CadInterop.Services.DocManager docManager , Prisarix.CadInterop.Services.CadDatabaseProvider databaseProvider , System.String databasePath )
        {
            // The logged name is that of ConcurrentCadDatabaseProvider, not of this wrapper, so
            // log lines read as calls on the wrapped type.
            var methodName = "Eldeza.CadViewEntities.ConcurrentCadDatabaseProvider.DatabaseClosed";
            var arguments = new global::System.Text.StringBuilder();
            // The two CAD service arguments are logged as fixed text rather than their values.
            // Only databasePath is written out, e.g. "string databasePath = plan.dwg ", with a
            // trailing space separating entries.
            arguments.Append( $"Prisarix.CadInterop.Services.DocManager {nameof(docManager)} = RefLike type without ToString() method " ); 
            arguments.Append( $"Prisarix.CadInterop.Services.CadDatabaseProvider {nameof(databaseProvider)} = RefLike type without ToString() method " ); 
            arguments.Append( $"string {nameof(databasePath)} = {databasePath} " ); 
            _logger.Debug( "{MethodName} is called {Arguments}" , methodName , arguments.ToString() );
            // Timing starts after the entry log, so the elapsed milliseconds cover the forwarded
            // call and not the argument formatting.
            var stopWatch = Stopwatch.StartNew();
            try
            {
                __item0.DatabaseClosed( docManager , databaseProvider , databasePath );
                stopWatch.Stop();
                _logger.Debug( "{MethodName} returns for {ElapsedTime} ms" , methodName , stopWatch.ElapsedMilliseconds );
                return;
            }
            catch( global::System.Exception x )
            {
                _logger.Warning( "{MethodName} throws {@Exception}" , methodName , x );
                // A bare throw keeps the original stack trace. No elapsed time is logged on this
                // path.
                throw;
            }
        }
        public Prisarix.CadInterop.Objects.Primitives.CadDatabaseId GetOrCreateDatabase( Eldeza.Core.Container.ProjectScope.IProjectLocation projectLocation , Prisarix.CadInterop.Services.DocManager databaseOpener )
        {
            var methodName = "Eldeza.CadViewEntities.ConcurrentCadDatabaseProvider.GetOrCreateDatabase";
            var arguments = new global::System.Text.StringBuilder();
            arguments.Append( $"Eldeza.Core.Container.ProjectScope.IProjectLocation {nameof(projectLocation)} = {projectLocation} " ); 
            arguments.Append( $"Prisarix.CadInterop.Services.DocManager {nameof(databaseOpener)} = RefLike type without ToString() method " ); 
            _logger.Debug( "{MethodName} is called {Arguments}" , methodName , arguments.ToString() );
            var stopWatch = Stopwatch.StartNew();
            try
            {
                // Goes through the provider interface, and the returned CadDatabaseId is logged
                // with the elapsed time before it is handed back.
                var result = __item1.GetOrCreateDatabase( projectLocation , databaseOpener );
                stopWatch.Stop();
                _logger.Debug( "{MethodName} returns {ReturnValue} for {ElapsedTime} ms" , methodName , result , stopWatch.ElapsedMilliseconds );
                return result;
            }
            catch( global::System.Exception x )
            {
                _logger.Warning( "{MethodName} throws {@Exception}" , methodName , x );
                throw;
            }
        }
    }
}
