/*
 * Wraps another node provider so that each call to ProvideNodes and each read of ValueType is
 * logged. A debug entry with the arguments comes before the call. A debug entry with the result
 * and elapsed milliseconds comes after it. A warning with the exception is logged if the wrapped
 * call throws. Results and exceptions pass through unchanged, so the wrapper can stand wherever
 * the wrapped provider is expected.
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
/// DebuggerStepThrough keeps the debugger from stopping inside these forwarding bodies when
/// stepping.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentIndirectInstanceFieldIdProvider
    : IConcurrentReferenceToRootNodeProvider {
    /// <summary>
    /// The wrapped provider; each member forwards to it once per call.
    /// </summary>
    private readonly IConcurrentReferenceToRootNodeProvider __item0;
    private readonly ILogger _logger;
    /// <summary>
    /// Both dependencies go through Guard null checks before being stored, so no member tests them
    /// again.
    /// </summary>
    internal CallLoggerForConcurrentIndirectInstanceFieldIdProvider(IConcurrentReferenceToRootNodeProvider __value, ILogger logger) {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }
    public IEnumerable<ReferenceToRootObjectNode> ProvideNodes(
        object value,
        IReadOnlyRepositoryObject sourceObject,
        IReadOnlyRepositoryObjectReflection reflection) {
        // A fixed string, logged as is whatever type the wrapped instance really has.
        string methodName = "Eldeza.ModelsRepository.Cloning.Implementation.ReferenceTraverser.ReferenceToRootNodeExtraction.Providers.ConcurrentIndirectInstanceFieldIdProvider.ProvideNodes";
        StringBuilder __argumentList = new StringBuilder();
        // Interpolation calls ToString on each argument, and a null argument appears as empty
        // text.
        __argumentList.Append($"object value = {value} ");
        __argumentList.Append($"Eldeza.ModelsRepository.Objects.IReadOnlyRepositoryObject sourceObject = {sourceObject} ");
        __argumentList.Append($"Eldeza.ModelsRepository.Objects.IReadOnlyRepositoryObjectReflection reflection = {reflection} ");
        _logger.Debug(
            "{MethodName} is called {Arguments}",
            methodName,
            __argumentList.ToString());
        // The stopwatch stops as soon as ProvideNodes returns, so the time covers that call only,
        // not any later enumeration of the returned sequence.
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
            // The warning is the only side effect; throw; rethrows the same exception with its
            // original stack trace.
            _logger.Warning(
                "{MethodName} throws {@Exception}",
                methodName,
                __ex);
            throw;
        }
    }
    /// <summary>
    /// The property read follows the same pattern, with an argument list that is always empty.
    /// </summary>
    public Type ValueType
    {
        get {
            string methodName = "Eldeza.ModelsRepository.Cloning.Implementation.ReferenceTraverser.ReferenceToRootNodeExtraction.Providers.ConcurrentIndirectInstanceFieldIdProvider.get_ValueType";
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
