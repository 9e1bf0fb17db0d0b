#nullable enable

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Prisarix.Common.Logging;
using Eldeza.Collaboration.VCS;

namespace Eldeza.CollaborationClient.Implementation
{
    /// <summary>
    /// Implementation of ICollaborationVCSClient, that logs all method calls.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    [Eldeza.Interceptors.InterceptorProxyClassAttribute]
    internal sealed class CallLoggerForCollaborationVCSClient : ICollaborationVCSClient
    {
        private readonly ICollaborationVCSClient __item0;
        private readonly ILogger _logger;

        internal CallLoggerForCollaborationVCSClient(ICollaborationVCSClient __value, ILogger logger)
        {
            global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            
            __item0 = __value;
        }

        private static void SubscribeOnEndOfGetTask<T>(Task<T> task, ILogger logger, string methodName, Stopwatch stopwatch)
        {
            task?.ContinueWith(completedTask =>
                {
                    stopwatch.Stop();
                    if (completedTask.IsCanceled)
                    {
                        logger.Debug("{MethodName} was canceled after {ElapsedTime} ms", methodName,
                            stopwatch.ElapsedMilliseconds);
                    }
                    else if (completedTask.IsFaulted)
                    {
                        logger.Warning("{MethodName} throws {@Exception}", methodName, completedTask.Exception);
                    }
                    else
                    {
                        logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName,
                            completedTask.Result, stopwatch.ElapsedMilliseconds);
                    }
                },
                TaskContinuationOptions.ExecuteSynchronously);
        }

        /// <inheritdoc/>
        public global::System.Threading.Tasks.Task<global::System.Collections.Generic.IReadOnlyList<global::Eldeza.Collaboration.VCS.Branch>> GetBranchesAsync(global::System.String project, global::System.Threading.CancellationToken cancellationToken)
        {
            const string methodName = "Eldeza.CollaborationClient.Implementation.CollaborationVCSClient.GetBranchesAsync";
            var arguments = new StringBuilder();
            arguments.Append($"string project = {project} ");
            arguments.Append($"System.Threading.CancellationToken cancellationToken = {cancellationToken} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                var result = __item0.GetBranchesAsync(project, cancellationToken);
                SubscribeOnEndOfGetTask(result, _logger, methodName, stopwatch);

                return result;
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        /// <inheritdoc/>
        public global::System.Threading.Tasks.Task<global::System.Collections.Generic.IReadOnlyList<global::Eldeza.Collaboration.VCS.Commit>> GetCommitsAsync(global::System.String project, global::System.Threading.CancellationToken cancellationToken)
        {
            const string methodName = "Eldeza.CollaborationClient.Implementation.CollaborationVCSClient.GetCommitsAsync";
            var arguments = new StringBuilder();
            arguments.Append($"string project = {project} ");
            arguments.Append($"System.Threading.CancellationToken cancellationToken = {cancellationToken} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                var result = __item0.GetCommitsAsync(project, cancellationToken);
                SubscribeOnEndOfGetTask(result, _logger, methodName, stopwatch);

                return result;
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        /// <inheritdoc/>
        public global::System.Threading.Tasks.Task<global::System.Collections.Generic.IReadOnlyList<global::Eldeza.Collaboration.VCS.Transaction>> GetTransactionsAsync(global::System.String project, global::System.Collections.Generic.IEnumerable<global::Eldeza.Collaboration.VCS.TransactionId> transactionIds, global::System.Threading.CancellationToken cancellationToken)
        {
            const string methodName = "Eldeza.CollaborationClient.Implementation.CollaborationVCSClient.GetTransactionsAsync";
            var arguments = new StringBuilder();
            arguments.Append($"string project = {project} ");
            arguments.Append($"System.Collections.Generic.IEnumerable<Eldeza.Collaboration.VCS.TransactionId> transactionIds = {transactionIds} ");
            arguments.Append($"System.Threading.CancellationToken cancellationToken = {cancellationToken} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                var result = __item0.GetTransactionsAsync(project, transactionIds, cancellationToken);
                SubscribeOnEndOfGetTask(result, _logger, methodName, stopwatch);

                return result;
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        /// <inheritdoc/>
        public global::System.Threading.Tasks.Task<global::System.Collections.Generic.IReadOnlyList<global::System.Int64>> GetTransactionSizesAsync(global::System.String project, global::System.Collections.Generic.IEnumerable<global::Eldeza.Collaboration.VCS.TransactionId> transactionIds, global::System.Threading.CancellationToken cancellationToken)
        {
            const string methodName = "Eldeza.CollaborationClient.Implementation.CollaborationVCSClient.GetTransactionSizesAsync";
            var arguments = new StringBuilder();
            arguments.Append($"string project = {project} ");
            arguments.Append($"System.Collections.Generic.IEnumerable<Eldeza.Collaboration.VCS.TransactionId> transactionIds = {transactionIds} ");
            arguments.Append($"System.Threading.CancellationToken cancellationToken = {cancellationToken} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                var result = __item0.GetTransactionSizesAsync(project, transactionIds, cancellationToken);
                SubscribeOnEndOfGetTask(result, _logger, methodName, stopwatch);

                return result;
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        /// <inheritdoc/>
        public global::System.Threading.Tasks.Task PostBranchesAsync(global::System.String project, global::System.Collections.Generic.IEnumerable<global::Eldeza.Collaboration.VCS.Branch> branches, global::System.Threading.CancellationToken cancellationToken)
        {
            const string methodName = "Eldeza.CollaborationClient.Implementation.CollaborationVCSClient.PostBranchesAsync";
            var arguments = new StringBuilder();
            arguments.Append($"string project = {project} ");
            arguments.Append($"System.Collections.Generic.IEnumerable<Eldeza.Collaboration.VCS.Branch> branches = {branches} ");
            arguments.Append($"System.Threading.CancellationToken cancellationToken = {cancellationToken} ");
            
            static void SubscribeOnEndOfTask(
                global::System.Threading.Tasks.Task task,
                ILogger _logger,
                string methodName,
                Stopwatch stopwatch)
            {
                task.ContinueWith(completedTask =>
                    {
                        stopwatch.Stop();
                        if (completedTask.IsCanceled)
                        {
                            _logger.Debug("{MethodName} was canceled after {ElapsedTime} ms", methodName,
                                stopwatch.ElapsedMilliseconds);
                        }
                        else if (completedTask.IsFaulted)
                        {
                            _logger.Warning("{MethodName} throws {@Exception}", methodName, completedTask.Exception);
                        }
                        else
                        {
                            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName,
                                stopwatch.ElapsedMilliseconds);
                        }
                    },
                    TaskContinuationOptions.ExecuteSynchronously);
            }

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                var result = __item0.PostBranchesAsync(project, branches, cancellationToken);
                if (result != null)
                {
                    SubscribeOnEndOfTask(result, _logger, methodName, stopwatch);
                }
                else
                {
                    _logger.Error("{MethodName} isn't actually async, did you set AsyncStateMachineAttribute manually?",
                        methodName);
                }

                return result;
            }
            catch (global::System.Exception ex)
            {
                _logger.Error("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        /// <inheritdoc/>
        public global::System.Threading.Tasks.Task PostCommitsAsync(global::System.String project, global::System.Collections.Generic.IEnumerable<global::Eldeza.Collaboration.VCS.Commit> commits, global::System.Threading.CancellationToken cancellationToken)
        {
            const string methodName = "Eldeza.CollaborationClient.Implementation.CollaborationVCSClient.PostCommitsAsync";
            var arguments = new StringBuilder();
            arguments.Append($"string project = {project} ");
            arguments.Append($"System.Collections.Generic.IEnumerable<Eldeza.Collaboration.VCS.Commit> commits = {commits} ");
            arguments.Append($"System.Threading.CancellationToken cancellationToken = {cancellationToken} ");
            
            static void SubscribeOnEndOfTask(
                global::System.Threading.Tasks.Task task,
                ILogger _logger,
                string methodName,
                Stopwatch stopwatch)
            {
                task.ContinueWith(completedTask =>
                    {
                        stopwatch.Stop();
                        if (completedTask.IsCanceled)
                        {
                            _logger.Debug("{MethodName} was canceled after {ElapsedTime} ms", methodName,
                                stopwatch.ElapsedMilliseconds);
                        }
                        else if (completedTask.IsFaulted)
                        {
                            _logger.Warning("{MethodName} throws {@Exception}", methodName, completedTask.Exception);
                        }
                        else
                        {
                            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName,
                                stopwatch.ElapsedMilliseconds);
                        }
                    },
                    TaskContinuationOptions.ExecuteSynchronously);
            }

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                var result = __item0.PostCommitsAsync(project, commits, cancellationToken);
                if (result != null)
                {
                    SubscribeOnEndOfTask(result, _logger, methodName, stopwatch);
                }
                else
                {
                    _logger.Error("{MethodName} isn't actually async, did you set AsyncStateMachineAttribute manually?",
                        methodName);
                }

                return result;
            }
            catch (global::System.Exception ex)
            {
                _logger.Error("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        /// <inheritdoc/>
        public global::System.Threading.Tasks.Task PostTransactionsAsync(global::System.String project, global::System.Collections.Generic.IEnumerable<global::Eldeza.Collaboration.VCS.Transaction> transactions, global::System.Threading.CancellationToken cancellationToken)
        {
            const string methodName = "Eldeza.CollaborationClient.Implementation.CollaborationVCSClient.PostTransactionsAsync";
            var arguments = new StringBuilder();
            arguments.Append($"string project = {project} ");
            arguments.Append($"System.Collections.Generic.IEnumerable<Eldeza.Collaboration.VCS.Transaction> transactions = {transactions} ");
            arguments.Append($"System.Threading.CancellationToken cancellationToken = {cancellationToken} ");
            
            static void SubscribeOnEndOfTask(
                global::System.Threading.Tasks.Task task,
                ILogger _logger,
                string methodName,
                Stopwatch stopwatch)
            {
                task.ContinueWith(completedTask =>
                    {
                        stopwatch.Stop();
                        if (completedTask.IsCanceled)
                        {
                            _logger.Debug("{MethodName} was canceled after {ElapsedTime} ms", methodName,
                                stopwatch.ElapsedMilliseconds);
                        }
                        else if (completedTask.IsFaulted)
                        {
                            _logger.Warning("{MethodName} throws {@Exception}", methodName, completedTask.Exception);
                        }
                        else
                        {
                            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName,
                                stopwatch.ElapsedMilliseconds);
                        }
                    },
                    TaskContinuationOptions.ExecuteSynchronously);
            }

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                var result = __item0.PostTransactionsAsync(project, transactions, cancellationToken);
                if (result != null)
                {
                    SubscribeOnEndOfTask(result, _logger, methodName, stopwatch);
                }
                else
                {
                    _logger.Error("{MethodName} isn't actually async, did you set AsyncStateMachineAttribute manually?",
                        methodName);
                }

                return result;
            }
            catch (global::System.Exception ex)
            {
                _logger.Error("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <inheritdoc/>
        public global::System.String BaseUrl
        {
            get
            {
                const string methodName = "Eldeza.CollaborationClient.Implementation.CollaborationVCSClient.get_BaseUrl";
                var arguments = new StringBuilder();

                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var stopwatch = Stopwatch.StartNew();
                try
                {
                    var result = __item0.BaseUrl;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);

                    return result;
                }
                catch (global::System.Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                    throw;
                }
            }
            set
            {
                const string methodName = "Eldeza.CollaborationClient.Implementation.CollaborationVCSClient.set_BaseUrl";
                var arguments = new StringBuilder();
                arguments.Append($"string value = {value} ");

                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var stopwatch = Stopwatch.StartNew();
                try
                {
                    __item0.BaseUrl = value;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                }
                catch (global::System.Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                    throw;
                }
            }
        }
    }
}
