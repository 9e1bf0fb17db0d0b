/*
 * Wraps a mesh equality comparer so that every Equals and GetHashCode call is logged around its
 * forward to the wrapped object. Before the call there is a Debug entry with the arguments, and
 * after it a Debug entry with the result and elapsed milliseconds. If the wrapped call throws, a
 * Warning with the exception is logged and the exception is rethrown unchanged. Both methods
 * forward through the wrapped object's IEqualityComparer<Mesh> view.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Collections.Generic;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using Eldeza.MeshDecimation.Comparers;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.MeshDecimation.Comparers;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForDeterministicMeshEqualityComparer : IDeterministicMeshEqualityComparer
{
    private readonly IDeterministicMeshEqualityComparer __item0; // target of logging calls
    /// <summary>
    /// Equality and hashing calls are forwarded through this view of the wrapped object.
    /// </summary>
    private readonly IEqualityComparer<Eldeza.Mesh.Mesh> __item1; // target of logging calls
    private readonly ILogger _logger;

    /// <summary>
    /// The wrapped object arrives as object and is cast to both interfaces after the null checks,
    /// so an instance lacking either interface fails here with InvalidCastException.
    /// </summary>
    internal CallLoggerForDeterministicMeshEqualityComparer(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        __item0 = (IDeterministicMeshEqualityComparer)__value;
        __item1 = (IEqualityComparer<Eldeza.Mesh.Mesh>)__value;
    }

    public bool Equals(Eldeza.Mesh.Mesh? x, Eldeza.Mesh.Mesh? y)
    {
        var builder = new StringBuilder();
        // Meshes are rendered through their ToString, and a null argument interpolates as empty
        // text.
        builder.Append($"Eldeza.Mesh.Mesh? x = {x} ");
        builder.Append($"Eldeza.Mesh.Mesh? y = {y} ");
        string arguments = builder.ToString();

        const string MethodName = "Eldeza.MeshDecimation.Comparers.DeterministicMeshEqualityComparer.Equals";

        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments);
        // Only the wrapped call is timed; building the argument text and writing the first log
        // entry happen before the stopwatch starts.
        var watch = Stopwatch.StartNew();
        try
        {
            bool returnValue = __item1.Equals(x, y);
            watch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, returnValue, watch.ElapsedMilliseconds);
            return returnValue;
        }
        catch(Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
            // A bare throw keeps the original stack trace, so callers see the wrapped comparer's
            // exception as it was raised.
            throw;
        }
    }

    public int GetHashCode([DisallowNull] Eldeza.Mesh.Mesh obj)
    {
        var builder = new StringBuilder();
        builder.Append($"Eldeza.Mesh.Mesh obj = {obj} ");
        string arguments = builder.ToString();

        const string MethodName = "Eldeza.MeshDecimation.Comparers.DeterministicMeshEqualityComparer.GetHashCode";

        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments);
        var watch = Stopwatch.StartNew();
        try
        {
            int returnValue = __item1.GetHashCode(obj);
            watch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, returnValue, watch.ElapsedMilliseconds);
            return returnValue;
        }
        catch(Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
            throw;
        }
    }
}
