/*
 * Wraps a detail-level storage so that each SetDetailLevels and TryGetDetailLevels call is logged
 * around its forward to the wrapped storage. Each call gets a Debug entry with the arguments and a
 * Debug entry with the outcome and elapsed milliseconds. On failure, a Warning with the exception
 * is logged before the exception is rethrown. Return values and out values are passed back as the
 * wrapped storage produces them.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Eldeza.MeshDecimation.Stores;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.MeshDecimation.Stores;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForMeshDetailLevelsFileStorage : IMeshDetailLevelsStorage
{
    private readonly IMeshDetailLevelsStorage __item0; // target of logging calls
    private readonly ILogger _logger;

    /// <summary>
    /// The wrapped storage arrives already typed as IMeshDetailLevelsStorage, so no cast can fail
    /// in construction.
    /// </summary>
    internal CallLoggerForMeshDetailLevelsFileStorage(IMeshDetailLevelsStorage __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        __item0 = __value;
    }

    public void SetDetailLevels(Eldeza.Mesh.Mesh mesh, ReadOnlyList<DetailLevel> detailLevels)
    {
        var builder = new StringBuilder();
        builder.Append($"Eldeza.Mesh.Mesh mesh = {mesh} ");
        // The detail-level list is logged as fixed text rather than its contents.
        builder.Append("Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Eldeza.MeshDecimation.DetailLevel> detailLevels = RefLike type without ToString() method ");
        string arguments = builder.ToString();

        const string MethodName = "Eldeza.MeshDecimation.Stores.MeshDetailLevelsFileStorage.SetDetailLevels";

        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments);
        var watch = Stopwatch.StartNew();
        try
        {
            __item0.SetDetailLevels(mesh, detailLevels);
            watch.Stop();
            // Nothing is returned, so this entry carries only the elapsed time.
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, watch.ElapsedMilliseconds);
        }
        catch(Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
            throw;
        }
    }

    public bool TryGetDetailLevels(Eldeza.Mesh.Mesh mesh, out ConstantList<DetailLevel> detailLevels)
    {
        var builder = new StringBuilder();
        builder.Append($"Eldeza.Mesh.Mesh mesh = {mesh} ");
        string arguments = builder.ToString();

        const string MethodName = "Eldeza.MeshDecimation.Stores.MeshDetailLevelsFileStorage.TryGetDetailLevels";

        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments);
        var watch = Stopwatch.StartNew();
        try
        {
            // The out list is assigned by the wrapped call; if that call throws, the method leaves
            // through the catch without returning.
            bool returnValue = __item0.TryGetDetailLevels(mesh, out detailLevels);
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
