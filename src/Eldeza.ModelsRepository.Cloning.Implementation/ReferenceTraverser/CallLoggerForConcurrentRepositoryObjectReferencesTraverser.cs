/*
 * Wraps another traverser and logs each Traverse call around forwarding it unchanged. A call
 * writes a debug entry with the method name and the argument text, then a debug entry with the
 * elapsed milliseconds once the call returns. A failing call writes a warning with the exception
 * and then rethrows it. Both overloads follow this pattern. The only state is the wrapped instance
 * and the logger, both set once in the constructor.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Cloning.ReferenceTraverser;
using Eldeza.ModelsRepository.Objects;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.Cloning.Implementation.ReferenceTraverser;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentRepositoryObjectReferencesTraverser : IConcurrentRepositoryObjectReferencesTraverser
{
    /// <summary>
    /// Every call is forwarded to this instance, and the wrapper changes no arguments or results.
    /// </summary>
    private readonly IConcurrentRepositoryObjectReferencesTraverser _decorated;
    private readonly ILogger _logger;

    /// <summary>
    /// Both arguments are required, so a null one fails here rather than at the first Traverse
    /// call.
    /// </summary>
    internal CallLoggerForConcurrentRepositoryObjectReferencesTraverser(IConcurrentRepositoryObjectReferencesTraverser decorated, ILogger logger) {
        Guard.ThrowIf.Argument.IsNull(decorated);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        _decorated = decorated;
    }

    public void Traverse(IReadOnlyRepositoryObject repositoryObject, TraverseFlowController traverseFlowController) {
        // The logged name is fixed text naming the wrapped traverser type, not this wrapper and
        // not the runtime type of the wrapped instance.
        string methodName = "Eldeza.ModelsRepository.Cloning.Implementation.ReferenceTraverser.ConcurrentRepositoryObjectReferencesTraverser.Traverse";
        StringBuilder arguments = new StringBuilder();
        // Each argument is rendered through string interpolation, which uses its ToString, and a
        // space separates it from the next.
        arguments.Append($"Eldeza.ModelsRepository.Objects.IReadOnlyRepositoryObject repositoryObject = {repositoryObject} ");
        arguments.Append($"Eldeza.ModelsRepository.Cloning.ReferenceTraverser.TraverseFlowController traverseFlowController = {traverseFlowController} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        // The stopwatch starts after the argument text is built, so the logged time covers only
        // the forwarded call.
        Stopwatch stopwatch = Stopwatch.StartNew();
        try {
            _decorated.Traverse(repositoryObject, traverseFlowController);
            stopwatch.Stop();
            // This entry is written only on normal return, so a failed call never logs an elapsed
            // time.
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        } catch (Exception exception) {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // A bare throw keeps the original stack trace, so callers see the same exception they
            // would get without the wrapper.
            throw;
        }
    }

    public void Traverse<TAdditionalData>(IReadOnlyRepositoryObject repositoryObject, TAdditionalData initialAdditionalData, TraverseFlowController<TAdditionalData> traverseFlowController) {
        string methodName = "Eldeza.ModelsRepository.Cloning.Implementation.ReferenceTraverser.ConcurrentRepositoryObjectReferencesTraverser.Traverse";
        StringBuilder arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.Objects.IReadOnlyRepositoryObject repositoryObject = {repositoryObject} ");
        // typeof gives the closed type argument at run time, so a call with an int writes
        // System.Int32 here.
        arguments.Append($"{typeof(TAdditionalData)} initialAdditionalData = {initialAdditionalData} ");
        arguments.Append($"Eldeza.ModelsRepository.Cloning.ReferenceTraverser.TraverseFlowController<TAdditionalData> traverseFlowController = {traverseFlowController} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        Stopwatch stopwatch = Stopwatch.StartNew();
        try {
            _decorated.Traverse(repositoryObject, initialAdditionalData, traverseFlowController);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        } catch (Exception exception) {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}
