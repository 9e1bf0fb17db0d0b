/*
 * Decorates an IConcurrentProductInstanceTransformer so that each of its methods is logged and
 * timed while the wrapped instance does the work. Every method follows the same steps. It builds a
 * text of its arguments, writes a debug entry and starts a stopwatch. It then calls the inner
 * method with the same arguments, stops the watch and writes a debug entry with the elapsed
 * milliseconds, adding the result for the methods that return one. On an exception it writes a
 * warning with the method name and the exception and rethrows it, so callers see the same results
 * and failures as from the inner instance.
 */
#nullable enable

using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Common;
using static Guard.ThrowIf;

namespace Eldeza.ServerUtils.Moving;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentProductInstanceTransformer : IConcurrentProductInstanceTransformer
{
    /// <summary>
    /// The wrapped transformer. Each public method forwards to it exactly once per call, inside its
    /// try block.
    /// </summary>
    private readonly IConcurrentProductInstanceTransformer __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentProductInstanceTransformer(IConcurrentProductInstanceTransformer __value, ILogger logger)
    {
        Argument.IsNull<IConcurrentProductInstanceTransformer>(__value, nameof(__value));
        Argument.IsNull<ILogger>(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    public void SetTransformationMatrix(IProductInstance productInstance, TransformationMatrix transformationMatrix)
    {
        // The fixed name refers to ConcurrentProductInstanceTransformer, not to this wrapper, so
        // log entries carry that name and it is not updated by a rename.
        const string prefix = "Eldeza.ServerUtils.Moving.ConcurrentProductInstanceTransformer.SetTransformationMatrix";
        var argumentStrings = new StringBuilder();
        argumentStrings.Append($"Eldeza.ModelsRepository.Products.IProductInstance productInstance = {productInstance} ");
        // The matrix is turned into text here, before the inner call runs, so the entry records
        // the value as passed in.
        argumentStrings.Append($"Prisarix.Common.ValueObjects.Common.TransformationMatrix transformationMatrix = {transformationMatrix} ");
        _logger.Debug("{MethodName} is called {Arguments}", prefix, argumentStrings.ToString());
        var stopwatch = Stopwatch.StartNew();
        try 
        { 
            // This method returns nothing, so the exit entry below has only the elapsed time.
            __item0.SetTransformationMatrix(productInstance, transformationMatrix);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", prefix, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", prefix, ex);
            throw;
        }
    }

    public TransformationMatrix GetTransformationMatrix(IReadOnlyProductInstance productInstance)
    {
        const string prefix = "Eldeza.ServerUtils.Moving.ConcurrentProductInstanceTransformer.GetTransformationMatrix";
        var argumentStrings = new StringBuilder();
        argumentStrings.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProductInstance productInstance = {productInstance} ");
        _logger.Debug("{MethodName} is called {Arguments}", prefix, argumentStrings.ToString());
        var stopwatch = Stopwatch.StartNew();
        try 
        { 
            // The object that goes into the exit entry is the same one returned to the caller.
            // Logging does not replace or copy it.
            var __result = __item0.GetTransformationMatrix(productInstance);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", prefix, __result, stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", prefix, ex);
            throw;
        }
    }

    public FamilyId GetTransformationFamilyId(IReadOnlyProductInstance productInstance)
    {
        const string prefix = "Eldeza.ServerUtils.Moving.ConcurrentProductInstanceTransformer.GetTransformationFamilyId";
        var argumentStrings = new StringBuilder();
        argumentStrings.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProductInstance productInstance = {productInstance} ");
        _logger.Debug("{MethodName} is called {Arguments}", prefix, argumentStrings.ToString());
        var stopwatch = Stopwatch.StartNew();
        try 
        { 
            // The family id is logged through {ReturnValue} ahead of the elapsed time, following
            // the placeholder order in the template.
            var __result = __item0.GetTransformationFamilyId(productInstance);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", prefix, __result, stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", prefix, ex);
            throw;
        }
    }

    public IReadOnlyPropertyInstance<TransformationMatrix> GetTransformationProperty(IReadOnlyProductInstance productInstance)
    {
        const string prefix = "Eldeza.ServerUtils.Moving.ConcurrentProductInstanceTransformer.GetTransformationProperty";
        var argumentStrings = new StringBuilder();
        argumentStrings.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProductInstance productInstance = {productInstance} ");
        _logger.Debug("{MethodName} is called {Arguments}", prefix, argumentStrings.ToString());
        var stopwatch = Stopwatch.StartNew();
        try 
        { 
            var __result = __item0.GetTransformationProperty(productInstance);
            stopwatch.Stop();
            // The logged value here is the property instance object itself, not the
            // TransformationMatrix it holds.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", prefix, __result, stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", prefix, ex);
            throw;
        }
    }

    public InstanceFieldId GetTransformationInstanceFieldId(IReadOnlyProductInstance productInstance)
    {
        const string prefix = "Eldeza.ServerUtils.Moving.ConcurrentProductInstanceTransformer.GetTransformationInstanceFieldId";
        var argumentStrings = new StringBuilder();
        argumentStrings.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProductInstance productInstance = {productInstance} ");
        _logger.Debug("{MethodName} is called {Arguments}", prefix, argumentStrings.ToString());
        var stopwatch = Stopwatch.StartNew();
        try 
        { 
            // The returned InstanceFieldId is logged and returned the same way as the other
            // results. The wrapper does not build or alter it.
            var __result = __item0.GetTransformationInstanceFieldId(productInstance);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", prefix, __result, stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", prefix, ex);
            throw;
        }
    }

    public void TransformBy(IProductInstance productInstance, TransformationMatrix matrix)
    {
        const string prefix = "Eldeza.ServerUtils.Moving.ConcurrentProductInstanceTransformer.TransformBy";
        var argumentStrings = new StringBuilder();
        argumentStrings.Append($"Eldeza.ModelsRepository.Products.IProductInstance productInstance = {productInstance} ");
        // This parameter is named matrix, and the argument text uses that name, while
        // ConcurrentProductInstanceTransformer calls it transformationMatrix. Values pass by
        // position, so only the log label differs.
        argumentStrings.Append($"Prisarix.Common.ValueObjects.Common.TransformationMatrix matrix = {matrix} ");
        _logger.Debug("{MethodName} is called {Arguments}", prefix, argumentStrings.ToString());
        var stopwatch = Stopwatch.StartNew();
        try 
        { 
            // When the inner instance is ConcurrentProductInstanceTransformer, this call composes
            // the matrix with the stored one rather than replacing it. The entry above therefore
            // shows the applied matrix, not the resulting value.
            __item0.TransformBy(productInstance, matrix);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", prefix, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", prefix, ex);
            throw;
        }
    }

    public void ClearTransformationMatrix(IProductInstance productInstance)
    {
        const string prefix = "Eldeza.ServerUtils.Moving.ConcurrentProductInstanceTransformer.ClearTransformationMatrix";
        var argumentStrings = new StringBuilder();
        argumentStrings.Append($"Eldeza.ModelsRepository.Products.IProductInstance productInstance = {productInstance} ");
        _logger.Debug("{MethodName} is called {Arguments}", prefix, argumentStrings.ToString());
        var stopwatch = Stopwatch.StartNew();
        try 
        { 
            // Only the instance is forwarded. Since nothing comes back, the exit entry cannot show
            // what was cleared.
            __item0.ClearTransformationMatrix(productInstance);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", prefix, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            // A failing call writes only this warning, with no exit entry and no elapsed time.
            // throw; passes the exception on with its stack trace intact.
            _logger.Warning("{MethodName} throws {@Exception}", prefix, ex);
            throw;
        }
    }
}
