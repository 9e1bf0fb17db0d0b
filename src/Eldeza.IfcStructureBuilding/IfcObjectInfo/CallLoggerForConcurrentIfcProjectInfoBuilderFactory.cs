/*
 * Wraps another IConcurrentIfcProjectInfoBuilderFactory and forwards Create to it with the same
 * four arguments. Before the call it logs all four arguments at debug level. After a normal return
 * it logs the builder and the elapsed milliseconds. If the inner call throws, it logs a warning
 * with the exception and rethrows it. The wrapped factory and the logger are set once in the
 * constructor and must not be null.
 */
#nullable enable
using Eldeza.IfcMapping;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics.CodeAnalysis;
using Guard;
using Eldeza.Utils;
using System.Text;
using System.Diagnostics;

namespace Eldeza.IfcStructureBuilding.IfcObjectInfo
{
    [DebuggerStepThrough]
    [Eldeza.Interceptors.InterceptorProxyClass()]
    internal sealed class CallLoggerForConcurrentIfcProjectInfoBuilderFactory
        : IConcurrentIfcProjectInfoBuilderFactory
    {
        private readonly ILogger _logger;

        internal CallLoggerForConcurrentIfcProjectInfoBuilderFactory(IConcurrentIfcProjectInfoBuilderFactory __value, ILogger logger)
        {
            // Checking here lets Create call __item0 and _logger without further null checks.
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            __item0 = __value;
        }

        public IfcProjectInfoBuilder Create(RepositoryWriteAccess writeAccess, IIfcMappingProfile? mappingProfile, IfcPropertiesImportMode propertiesImportMode, IErrorsCollector errorsCollector)
        {
            string methodName__ = $"Eldeza.IfcStructureBuilding.IfcObjectInfo.ConcurrentIfcProjectInfoBuilderFactory.Create";
            StringBuilder stringBuilder__ = new StringBuilder();
            stringBuilder__.Append($"Eldeza.ModelsRepository.Connection.RepositoryWriteAccess writeAccess = {writeAccess} ");
            // mappingProfile is the only nullable parameter. Interpolation writes a null value as
            // empty text, so a call without a profile still logs cleanly.
            stringBuilder__.Append($"Eldeza.IfcMapping.IIfcMappingProfile? mappingProfile = {mappingProfile} ");
            stringBuilder__.Append($"Eldeza.IfcMapping.IfcPropertiesImportMode propertiesImportMode = {propertiesImportMode} ");
            stringBuilder__.Append($"Eldeza.Utils.IErrorsCollector errorsCollector = {errorsCollector} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName__, stringBuilder__.ToString());
            // Timing starts after the arguments are formatted and logged, so only the inner Create
            // call is measured.
            Stopwatch stopwatch__ = Stopwatch.StartNew();

            try
            {
                // The arguments are passed through in their original order and without any change.
                // The wrapper adds no checks of its own beyond the constructor's.
                var result__ = __item0.Create(writeAccess, mappingProfile, propertiesImportMode, errorsCollector);
                stopwatch__.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName__, result__, stopwatch__.ElapsedMilliseconds);
                return result__;
            }
            catch (Exception exception__)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName__, exception__);
                // A bare throw keeps the original exception and stack trace for the caller, after
                // the warning has been written.
                throw;
            }
        }
        /// <summary>
        /// This is the wrapped factory that does the real work. It never changes after
        /// construction.
        /// </summary>
        private readonly IConcurrentIfcProjectInfoBuilderFactory __item0;
    }
}
