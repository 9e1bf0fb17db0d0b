/*
 * Wraps a controller for local VCS change data so that each SynchronizeData call is logged before
 * and after, with elapsed milliseconds, while the wrapped controller does the work. A failure is
 * logged as a warning and rethrown unchanged.
 */
using Eldeza.ModelsRepository.DataCache.Implementation;
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.ModelsRepository.DataCache;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    /// <summary>
    ///  Журналирует вызовы контроллера синхронизации локальных изменений VCS.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [Eldeza.Interceptors.InterceptorProxyClassAttribute]
    sealed internal class CallLoggerForConcurrentVCSLocalChangesDataController : IConcurrentVCSLocalChangesDataController
    {
        /// <summary>
        /// Typed as the controller interface itself, so unlike the cache wrapper no cast can fail
        /// when the wrapper is built.
        /// </summary>
        private readonly IConcurrentVCSLocalChangesDataController __item0;
        private readonly Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        ///  Создает экземпляр класса <see cref="CallLoggerForConcurrentVCSLocalChangesDataController"/>.
        /// </summary>
        /// <param name="__value">Диагностируемое свойство.</param>
        /// <param name="logger">Компонент для получения информации о выполямом методе.</param>
        internal CallLoggerForConcurrentVCSLocalChangesDataController(IConcurrentVCSLocalChangesDataController __value, Prisarix.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        public void SynchronizeData()
        {
            {
                const string __perfcountername =
                @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentVCSLocalChangesDataController.SynchronizeData";
                StringBuilder __perfcounterparameters = new StringBuilder();
                // With no arguments the builder stays empty, so the call entry logs an empty
                // Arguments text.
                _logger.Debug("{MethodName} is called {Arguments}", __perfcountername,
                __perfcounterparameters.ToString());
                Stopwatch __stopWatch = Stopwatch.StartNew();
                try
                {
                    __item0.SynchronizeData();
                    __stopWatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms",
                      __perfcountername, __stopWatch.ElapsedMilliseconds);
                }
                catch (Exception __ex)
                {
                    // The warning carries no elapsed time, since the stopwatch is read only on
                    // success.
                    _logger.Warning("{MethodName} throws {@Exception}",
                    __perfcountername, __ex);
                    // The bare throw keeps the original exception and stack trace for the caller.
                    throw;
                }
            }
        }
    }
}
