/*
 * Wraps another IDwgDocumentObjectCloner and forwards each of its three calls unchanged, adding
 * logging around them. Each method first logs a debug entry with a fixed method name and a text
 * built from its arguments. It then times the forwarded call and logs the elapsed milliseconds,
 * or, if the call throws, logs a warning with the exception and rethrows it. The only state is the
 * two readonly fields set in the constructor, so call order and behaviour are those of the wrapped
 * cloner.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.CadCloning;

    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these forwarding members, so stepping into
    /// a call lands in the wrapped cloner.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForDwgDocumentObjectCloner : IDwgDocumentObjectCloner
    {
        /// <summary>
        /// The wrapped cloner that every method forwards to; the constructor rejects null, so it is
        /// always set.
        /// </summary>
        private readonly IDwgDocumentObjectCloner __item0;
        private readonly ILogger                  _logger;

        /// <summary>
        /// Both arguments are null-checked before any field is assigned, so a null argument throws
        /// and no half-built proxy exists.
        /// </summary>
        internal CallLoggerForDwgDocumentObjectCloner(IDwgDocumentObjectCloner __value, ILogger logger)
        {
            ThrowIf.Argument.IsNull<IDwgDocumentObjectCloner>(__value, nameof (__value));
            ThrowIf.Argument.IsNull<ILogger>(logger, nameof (logger));
            _logger = logger;
            __item0 = __value;
        }

        public void SendCopyObjectsCommand(OpenCadObjectService openService, CadDatabaseProvider databaseProvider,
          DocManager docManager, CadDatabaseId idMappingDestinationDatabase, IReadOnlyCollection<ObjectId> ids)
        {
            // The logged name is the wrapped implementation's full method name, not this proxy's,
            // so log lines read as if the cloner itself logged them.
            const string __meth = "Eldeza.CadCloning.DwgDocumentObjectCloner.SendCopyObjectsCommand";
            var          __arg = new StringBuilder();
            __arg.Append("Prisarix.CadInterop.Services.OpenCadObjectService openService = ");
            // For the service-type parameters, this fixed placeholder text is logged after the
            // parameter label instead of the argument's value.
            __arg.Append("RefLike type without ToString() method ");
            __arg.Append("Prisarix.CadInterop.Services.CadDatabaseProvider databaseProvider = ");
            __arg.Append("RefLike type without ToString() method ");
            __arg.Append("Prisarix.CadInterop.Services.DocManager docManager = ");
            __arg.Append("RefLike type without ToString() method ");
            // These values are put into the text through string interpolation, so the log shows
            // whatever their ToString returns.
            __arg.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseId? idMappingDestinationDatabase = {idMappingDestinationDatabase} ");
            __arg.Append($"System.Collections.Generic.IReadOnlyCollection<Prisarix.CadInterop.Objects.Primitives.ObjectId> ids = {ids} ");
            _logger.Debug<string, string>("{MethodName} is called {Arguments}", __meth, __arg.ToString());
            // The stopwatch starts after the entry is logged, so building and writing the argument
            // text is not part of the measured time.
            var __stopwatch = Stopwatch.StartNew();
            try
            {
                __item0.SendCopyObjectsCommand(openService, databaseProvider, docManager, idMappingDestinationDatabase, ids);
                // Stopped before logging, so the reported milliseconds cover only the forwarded
                // call. This line is reached only on success, and a failed call logs no elapsed
                // time.
                __stopwatch.Stop();
                _logger.Debug<string, long>("{MethodName} returns for {ElapsedTime} ms", __meth, __stopwatch.ElapsedMilliseconds);
            } catch (Exception __exception)
            {
                _logger.Warning<string, Exception>("{MethodName} throws {@Exception}", __meth, __exception);
                // A bare throw rethrows the same exception with its stack trace, so callers see
                // the wrapped cloner's failure as if there were no proxy.
                throw;
            }
        }

        /// <summary>
        /// Same pattern with a single argument: log entry, timed forward, then a success or warning
        /// log.
        /// </summary>
        public void CleanupTemporaryEntities(OpenCadObjectService openService)
        {
            const string __meth = "Eldeza.CadCloning.DwgDocumentObjectCloner.CleanupTemporaryEntities";
            var          __arg = new StringBuilder();
            __arg.Append("Prisarix.CadInterop.Services.OpenCadObjectService openService = ");
            __arg.Append("RefLike type without ToString() method ");
            _logger.Debug<string, string>("{MethodName} is called {Arguments}", __meth, __arg.ToString());
            var __stopwatch = Stopwatch.StartNew();
            try
            {
                // Forwards the cleanup call unchanged to the wrapped cloner.
                __item0.CleanupTemporaryEntities(openService);
                __stopwatch.Stop();
                _logger.Debug<string, long>("{MethodName} returns for {ElapsedTime} ms", __meth, __stopwatch.ElapsedMilliseconds);
            } catch (Exception __exception)
            {
                _logger.Warning<string, Exception>("{MethodName} throws {@Exception}", __meth, __exception);
                throw;
            }
        }

        /// <summary>
        /// Same logging and timing pattern as SendCopyObjectsCommand, applied to the metadata call.
        /// </summary>
        public void SetCloneMetaDataToDestination(OpenCadObjectService openService, CadDatabaseProvider databaseProvider,
          DocManager docManager, CadDatabaseId idMappingSourceDatabase, IReadOnlyCollection<ObjectIdPair> idPairs)
        {
            const string __meth = "Eldeza.CadCloning.DwgDocumentObjectCloner.SetCloneMetaDataToDestination";
            var          __arg = new StringBuilder();
            __arg.Append("Prisarix.CadInterop.Services.OpenCadObjectService openService = ");
            __arg.Append("RefLike type without ToString() method ");
            __arg.Append("Prisarix.CadInterop.Services.CadDatabaseProvider databaseProvider = ");
            __arg.Append("RefLike type without ToString() method ");
            __arg.Append("Prisarix.CadInterop.Services.DocManager docManager = ");
            __arg.Append("RefLike type without ToString() method ");
            __arg.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseId? idMappingSourceDatabase = {idMappingSourceDatabase} ");
            __arg.Append($"System.Collections.Generic.IReadOnlyCollection<Eldeza.CadCloning.ObjectIdPair> idPairs = {idPairs} ");
            _logger.Debug<string, string>("{MethodName} is called {Arguments}", __meth, __arg.ToString());
            var __stopwatch = Stopwatch.StartNew();
            try
            {
                // All five arguments are passed through unchanged, so the proxy adds logging but
                // no behaviour of its own.
                __item0.SetCloneMetaDataToDestination(openService, databaseProvider, docManager, idMappingSourceDatabase, idPairs);
                __stopwatch.Stop();
                _logger.Debug<string, long>("{MethodName} returns for {ElapsedTime} ms", __meth, __stopwatch.ElapsedMilliseconds);
            } catch (Exception __exception)
            {
                _logger.Warning<string, Exception>("{MethodName} throws {@Exception}", __meth, __exception);
                throw;
            }
        }
    }
