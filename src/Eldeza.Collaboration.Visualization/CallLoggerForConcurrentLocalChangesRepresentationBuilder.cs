/*
 * Forwards building of local-changes representations to a wrapped builder and logs each call at
 * debug level: the input list on entry, the result and elapsed whole milliseconds on exit, and a
 * warning with the exception before rethrowing it.
 */
using Eldeza.Collaboration.VCS;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace Eldeza.Collaboration.Visualization
{
    /// <summary>
    /// Перехватчик, выполняющий логирование вызовов на уровне "Отладка".
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentLocalChangesRepresentationBuilder : IConcurrentLocalChangesRepresentationBuilder
    {
        /// <summary>
        /// The wrapped builder that does the actual work; it is set once, after the null check.
        /// </summary>
        private readonly IConcurrentLocalChangesRepresentationBuilder __item0;
        private readonly ILogger _logger;

        /// <summary>
        /// Инициализирует новый экземпляр класса <c>CallLoggerForConcurrentLocalChangesRepresentationBuilder</c>.
        /// </summary>
        internal CallLoggerForConcurrentLocalChangesRepresentationBuilder(IConcurrentLocalChangesRepresentationBuilder __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;

            __item0 = __value;
        }

        public IReadOnlyList<TransactionRepresentation> BuildRepresentations(IReadOnlyList<Transaction> localUncommittedChanges)
        {
            var methodName = "Eldeza.Collaboration.Visualization.ConcurrentLocalChangesRepresentationBuilder.BuildRepresentations";
            var args = new StringBuilder();
            // The argument text is whatever the list's ToString returns; the elements are not
            // enumerated here.
            args.Append($"System.Collections.Generic.IReadOnlyList<Eldeza.Collaboration.VCS.Transaction> localUncommittedChanges = {localUncommittedChanges} ");

            _logger.Debug("{MethodName} is called {Arguments}",
                methodName,
                args.ToString()
            );

            var sw = Stopwatch.StartNew();
            try
            {
                // Timing brackets just this call; with an empty input list the wrapped builder is
                // still called and logged the same way.
                var ret = __item0.BuildRepresentations(localUncommittedChanges);
                sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    methodName,
                    ret,
                    sw.ElapsedMilliseconds
                );
                return ret;
            }
            catch (Exception ex)
            {
                // On failure no elapsed time is logged; the warning holds the method name and the
                // exception, and the exception is then rethrown unchanged.
                _logger.Warning("{MethodName} throws {@Exception}",
                    methodName,
                    ex
                );
                throw;
            }
        }
    }
}
