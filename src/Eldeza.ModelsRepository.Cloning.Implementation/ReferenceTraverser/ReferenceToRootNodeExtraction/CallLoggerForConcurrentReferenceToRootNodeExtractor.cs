/*
 * Wraps another reference-to-root node extractor and forwards ExtractNodes unchanged. It logs the
 * call with its arguments at debug level, then the returned value and the elapsed milliseconds. A
 * thrown exception is logged as a warning and then rethrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider.EvaluableFields;
using Eldeza.ModelsRepository.Objects;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.Cloning.Implementation.ReferenceTraverser.ReferenceToRootNodeExtraction;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentReferenceToRootNodeExtractor : IConcurrentReferenceToRootNodeExtractor
{
    private readonly IConcurrentReferenceToRootNodeExtractor _decorated;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentReferenceToRootNodeExtractor(IConcurrentReferenceToRootNodeExtractor decorated, ILogger logger) {
        Guard.ThrowIf.Argument.IsNull(decorated);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        _decorated = decorated;
    }

    public IEnumerable<ReferenceToRootObjectNode> ExtractNodes(IEvaluableValue evaluableValue, IReadOnlyRepositoryObject sourceObject, IReadOnlyRepositoryObjectReflection reflection) {
        string methodName = "Eldeza.ModelsRepository.Cloning.Implementation.ReferenceTraverser.ReferenceToRootNodeExtraction.ConcurrentReferenceToRootNodeExtractor.ExtractNodes";
        StringBuilder arguments = new StringBuilder();
        // The evaluable value may be null, and interpolating a null writes empty text after the
        // equals sign.
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.EvaluableFields.IEvaluableValue? evaluableValue = {evaluableValue} ");
        arguments.Append($"Eldeza.ModelsRepository.Objects.IReadOnlyRepositoryObject sourceObject = {sourceObject} ");
        arguments.Append($"Eldeza.ModelsRepository.Objects.IReadOnlyRepositoryObjectReflection reflection = {reflection} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        Stopwatch stopwatch = Stopwatch.StartNew();
        try {
            // The result is handed back as-is, so if it is a lazily produced sequence, the timing
            // covers only its creation and not its enumeration.
            IEnumerable<ReferenceToRootObjectNode> result = _decorated.ExtractNodes(evaluableValue, sourceObject, reflection);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        } catch (Exception exception) {
            // Only the forwarded call is inside the try, so a failure while building the argument
            // text is neither logged here nor timed.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}
