/*
 * Forwards tree building for concurrent commits to a wrapped builder and logs each call at debug
 * level: the arguments on entry, the returned list and elapsed whole milliseconds on exit, and a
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
    internal sealed class CallLoggerForConcurrentCommitsTreeBuilder : IConcurrentCommitsTreeBuilder
    {
        /// <summary>
        /// The wrapped builder; the only call made in this class goes to it.
        /// </summary>
        private readonly IConcurrentCommitsTreeBuilder __item0;
        private readonly ILogger _logger;

        /// <summary>
        /// Инициализирует новый экземпляр класса <c>CallLoggerForConcurrentCommitsTreeBuilder</c>.
        /// </summary>
        internal CallLoggerForConcurrentCommitsTreeBuilder(IConcurrentCommitsTreeBuilder __value, ILogger logger)
        {
            // Both arguments are checked before the logger and the target are stored.
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;

            __item0 = __value;
        }

        public IReadOnlyList<CommitRepresentation> BuildRepresentations(CommitId activeCommitId, ICommitContextMenuCommandsProvider contextMenuCommandsProvider)
        {
            var methodName = "Eldeza.Collaboration.Visualization.ConcurrentCommitsTreeBuilder.BuildRepresentations";
            var args = new StringBuilder();
            // Each argument is formatted by its ToString and followed by a space, so the two
            // parameters appear one after the other in a single argument string.
            args.Append($"Eldeza.Collaboration.VCS.CommitId activeCommitId = {activeCommitId} ");
            args.Append($"Eldeza.Collaboration.Visualization.ICommitContextMenuCommandsProvider contextMenuCommandsProvider = {contextMenuCommandsProvider} ");

            _logger.Debug("{MethodName} is called {Arguments}",
                methodName,
                args.ToString()
            );

            var sw = Stopwatch.StartNew();
            try
            {
                // The list is returned exactly as the wrapped builder produced it, without
                // copying, and the same object is logged.
                var ret = __item0.BuildRepresentations(activeCommitId, contextMenuCommandsProvider);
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
                _logger.Warning("{MethodName} throws {@Exception}",
                    methodName,
                    ex
                );
                // A bare throw keeps the original exception and its stack trace for the caller.
                throw;
            }
        }
    }
}
