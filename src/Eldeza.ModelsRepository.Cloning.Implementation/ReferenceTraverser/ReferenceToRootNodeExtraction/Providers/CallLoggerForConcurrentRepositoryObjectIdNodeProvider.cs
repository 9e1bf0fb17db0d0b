/*
 * Decorates another node provider with call logging for ProvideNodes and the ValueType getter.
 * Before forwarding, it logs the method name and formatted arguments at debug level. After a
 * successful call, it logs the result and the elapsed milliseconds. On failure, it logs a warning
 * carrying the exception and rethrows it. The wrapped provider's results reach the caller
 * untouched.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Objects;
using Prisarix.Common.Logging;
using System.CodeDom.Compiler;

namespace Eldeza.ModelsRepository.Cloning.Implementation.ReferenceTraverser.ReferenceToRootNodeExtraction.Providers;
/// <summary>
/// With DebuggerStepThrough, stepping in a debugger skips over these logging bodies instead of
/// stopping in them.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentRepositoryObjectIdNodeProvider
    : IConcurrentReferenceToRootNodeProvider {
    /// <summary>
    /// The decorated provider, called exactly once by each member.
    /// </summary>
    private readonly IConcurrentReferenceToRootNodeProvider __item0;
    private readonly ILogger _logger;
    /// <summary>
    /// Guard rejects a missing provider or logger at construction, so later members rely on both
    /// being set.
    /// </summary>
    internal CallLoggerForConcurrentRepositoryObjectIdNodeProvider(IConcurrentReferenceToRootNodeProvider __value, ILogger logger) {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }
    public IEnumerable<ReferenceToRootObjectNode> ProvideNodes(
        object value,
        IReadOnlyRepositoryObject sourceObject,
        IReadOnlyRepositoryObjectReflection reflection) {
        // The logged name is this constant, independent of the wrapped provider's actual type.
        string methodName = "Eldeza.ModelsRepository.Cloning.Implementation.ReferenceTraverser.ReferenceToRootNodeExtraction.Providers.ConcurrentRepositoryObjectIdNodeProvider.ProvideNodes";
        StringBuilder __argumentList = new StringBuilder();
        // Each argument is formatted through ToString by interpolation, and a null value turns
        // into empty text.
        __argumentList.Append($"object value = {value} ");
        __argumentList.Append($"Eldeza.ModelsRepository.Objects.IReadOnlyRepositoryObject sourceObject = {sourceObject} ");
        __argumentList.Append($"Eldeza.ModelsRepository.Objects.IReadOnlyRepositoryObjectReflection reflection = {reflection} ");
        _logger.Debug(
            "{MethodName} is called {Arguments}",
            methodName,
            __argumentList.ToString());
        // Timing ends right after the wrapped call returns, before any caller enumerates the
        // returned sequence, so lazy work done later is not counted.
        Stopwatch __stopwatch = Stopwatch.StartNew();
        try {
            var __result =
             __item0.ProvideNodes(
                value,
                sourceObject,
                reflection);
            __stopwatch.Stop();
            _logger.Debug(
                "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                methodName,
                __result,
                __stopwatch.ElapsedMilliseconds);
            return
             __result;
        } catch (Exception __ex) {
            // After the warning, throw; passes the original exception on with its stack trace, so
            // callers see exactly what the wrapped provider threw.
            _logger.Warning(
                "{MethodName} throws {@Exception}",
                methodName,
                __ex);
            throw;
        }
    }
    /// <summary>
    /// The getter repeats the logging and timing steps, always with an empty argument list.
    /// </summary>
    public Type ValueType
    {
        get {
            string methodName = "Eldeza.ModelsRepository.Cloning.Implementation.ReferenceTraverser.ReferenceToRootNodeExtraction.Providers.ConcurrentRepositoryObjectIdNodeProvider.get_ValueType";
            StringBuilder __argumentList = new StringBuilder();
            _logger.Debug(
                "{MethodName} is called {Arguments}",
                methodName,
                __argumentList.ToString());
            Stopwatch __stopwatch = Stopwatch.StartNew();
            try {
                var __result =
                 __item0.ValueType;
                __stopwatch.Stop();
                _logger.Debug(
                    "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    methodName,
                    __result,
                    __stopwatch.ElapsedMilliseconds);
                return
                 __result;
            } catch (Exception __ex) {
                _logger.Warning(
                    "{MethodName} throws {@Exception}",
                    methodName,
                    __ex);
                throw;
            }
        }
    }
}
