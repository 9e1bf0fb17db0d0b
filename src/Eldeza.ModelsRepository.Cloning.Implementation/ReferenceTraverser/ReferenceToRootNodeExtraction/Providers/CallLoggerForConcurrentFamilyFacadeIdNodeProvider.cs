/*
 * Wraps a reference-to-root node provider and logs both of its members: ProvideNodes and the
 * ValueType getter. Each forwarded call writes a debug entry on entry with the argument text. On
 * return it writes the result and the elapsed milliseconds. A thrown exception is logged as a
 * warning and rethrown, so behaviour seen by callers is unchanged.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Objects;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.Cloning.Implementation.ReferenceTraverser.ReferenceToRootNodeExtraction.Providers;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentFamilyFacadeIdNodeProvider : IConcurrentReferenceToRootNodeProvider
{
    /// <summary>
    /// This is the provider that does the real work, and both members delegate to it.
    /// </summary>
    private readonly IConcurrentReferenceToRootNodeProvider _decorated;
    private readonly ILogger _logger;

    /// <summary>
    /// A null provider or logger is rejected here, so neither field is ever null.
    /// </summary>
    internal CallLoggerForConcurrentFamilyFacadeIdNodeProvider(IConcurrentReferenceToRootNodeProvider decorated, ILogger logger) {
        Guard.ThrowIf.Argument.IsNull(decorated);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        _decorated = decorated;
    }

    public IEnumerable<ReferenceToRootObjectNode> ProvideNodes(object value, IReadOnlyRepositoryObject sourceObject, IReadOnlyRepositoryObjectReflection reflection) {
        // The name is fixed text naming the family facade id provider, whatever implementation is
        // actually wrapped.
        string methodName = "Eldeza.ModelsRepository.Cloning.Implementation.ReferenceTraverser.ReferenceToRootNodeExtraction.Providers.ConcurrentFamilyFacadeIdNodeProvider.ProvideNodes";
        StringBuilder arguments = new StringBuilder();
        // The value is typed as object and is rendered through its ToString.
        arguments.Append($"object value = {value} ");
        arguments.Append($"Eldeza.ModelsRepository.Objects.IReadOnlyRepositoryObject sourceObject = {sourceObject} ");
        arguments.Append($"Eldeza.ModelsRepository.Objects.IReadOnlyRepositoryObjectReflection reflection = {reflection} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        Stopwatch stopwatch = Stopwatch.StartNew();
        try {
            // The result is returned as produced. If the wrapped provider is an iterator, the
            // timing covers only creating the sequence.
            IEnumerable<ReferenceToRootObjectNode> result = _decorated.ProvideNodes(value, sourceObject, reflection);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        } catch (Exception exception) {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Even this property is wrapped, so each read writes two debug entries, and a dictionary keyed
    /// by ValueType logs once per provider while it is built.
    /// </summary>
    public Type ValueType {
        get {
            string methodName = "Eldeza.ModelsRepository.Cloning.Implementation.ReferenceTraverser.ReferenceToRootNodeExtraction.Providers.ConcurrentFamilyFacadeIdNodeProvider.get_ValueType";
            // The getter has no parameters, so the entry line carries empty argument text.
            StringBuilder arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            Stopwatch stopwatch = Stopwatch.StartNew();
            try {
                Type result = _decorated.ValueType;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            } catch (Exception exception) {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                // The exception is rethrown unchanged after the warning, so callers can still
                // catch its original type.
                throw;
            }
        }
    }
}
