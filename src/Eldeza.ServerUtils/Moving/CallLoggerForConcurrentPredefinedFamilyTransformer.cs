/*
 * Logs calls to an IConcurrentPredefinedFamilyTransformer and forwards them, with unchanged
 * arguments, to the wrapped instance. Each method writes a debug entry with the method name and
 * its formatted arguments, then times only the inner call. It then writes a second debug entry
 * with the elapsed milliseconds or, on an exception, a warning carrying it before rethrowing.
 * GetTransformationMatrix also puts the returned matrix into its exit entry, so the caller gets
 * the inner result as is.
 */
#nullable enable

using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ServerUtils.Moving.DependencyProviders;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Common;
using static Guard.ThrowIf;

namespace Eldeza.ServerUtils.Moving;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentPredefinedFamilyTransformer : IConcurrentPredefinedFamilyTransformer
{
    /// <summary>
    /// The wrapped transformer that does the real work. It is set once in the constructor and
    /// receives every forwarded call.
    /// </summary>
    private readonly IConcurrentPredefinedFamilyTransformer __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentPredefinedFamilyTransformer(IConcurrentPredefinedFamilyTransformer __value, ILogger logger)
    {
        Argument.IsNull<IConcurrentPredefinedFamilyTransformer>(__value, nameof(__value));
        Argument.IsNull<ILogger>(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    public TransformationMatrix GetTransformationMatrix(IReadOnlyPredefinedFamily family)
    {
        // The prefix is a fixed string that names the wrapped type's method, not this wrapper. It
        // will not follow a rename of either type.
        const string prefix = "Eldeza.ServerUtils.Moving.ConcurrentPredefinedFamilyTransformer.GetTransformationMatrix";
        var argumentStrings = new StringBuilder();
        argumentStrings.Append($"Eldeza.ModelsRepository.PredefinedFamilies.IReadOnlyPredefinedFamily family = {family} ");
        _logger.Debug("{MethodName} is called {Arguments}", prefix, argumentStrings.ToString());
        var stopwatch = Stopwatch.StartNew();
        try 
        { 
            var __result = __item0.GetTransformationMatrix(family);
            stopwatch.Stop();
            // The result fills the {ReturnValue} placeholder and the elapsed time fills
            // {ElapsedTime}, matched in argument order. The result is then returned untouched.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", prefix, __result, stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", prefix, ex);
            throw;
        }
    }

    public void TransformBy(IPredefinedFamily family, MovedObjectAdditionalParameters additionalParameters, IRepositoryReadAccess readAccess, TransformationMatrix transformationMatrix)
    {
        const string prefix = "Eldeza.ServerUtils.Moving.ConcurrentPredefinedFamilyTransformer.TransformBy";
        // All four arguments are joined into one string, each as "type name = value" followed by a
        // space, and passed as the single {Arguments} value.
        var argumentStrings = new StringBuilder();
        argumentStrings.Append($"Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamily family = {family} ");
        argumentStrings.Append($"Eldeza.ServerUtils.Moving.DependencyProviders.MovedObjectAdditionalParameters additionalParameters = {additionalParameters} ");
        argumentStrings.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
        argumentStrings.Append($"Prisarix.Common.ValueObjects.Common.TransformationMatrix transformationMatrix = {transformationMatrix} ");
        _logger.Debug("{MethodName} is called {Arguments}", prefix, argumentStrings.ToString());
        var stopwatch = Stopwatch.StartNew();
        try 
        { 
            // The arguments are forwarded in the order received. Nothing is returned, so the exit
            // entry carries only the elapsed time.
            __item0.TransformBy(family, additionalParameters, readAccess, transformationMatrix);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", prefix, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", prefix, ex);
            // throw; keeps the original stack trace for the caller. Only the warning is written on
            // this path, with no exit entry and no elapsed time.
            throw;
        }
    }
}
