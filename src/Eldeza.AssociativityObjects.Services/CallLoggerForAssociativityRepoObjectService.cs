/*
 * Wraps another IAssociativityRepoObjectService and forwards each call to it, logging around the
 * call. Each method writes a Debug entry with the method name and its argument text, then times
 * the inner call with a stopwatch. On success it logs the return value and the elapsed
 * milliseconds at Debug level and returns that value unchanged. On failure it logs the exception
 * as a Warning and rethrows it. The only state is the two readonly fields set in the constructor.
 */
namespace Eldeza.AssociativityObjects.Services;

[System.Diagnostics.DebuggerStepThrough]
[global::Eldeza.Interceptors.InterceptorProxyClass]
[global::System.Runtime.CompilerServices.CompilerGenerated]
internal sealed class CallLoggerForAssociativityRepoObjectService : IAssociativityRepoObjectService
{
    /// <summary>
    /// The wrapped service; every public method forwards to it with the same arguments.
    /// </summary>
    readonly IAssociativityRepoObjectService __item0;

    readonly global::Prisarix.Common.Logging.ILogger _logger;

    internal CallLoggerForAssociativityRepoObjectService(IAssociativityRepoObjectService __value, global::Prisarix.Common.Logging.ILogger logger)
    {
        // Both arguments are checked before either field is assigned, so a null argument is
        // rejected before anything is stored.
        global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, "__value");
        global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, "logger");
        this._logger = logger;
        this.__item0 = __value;
    }

    /// <summary>
    /// Calls made through the interface reach the same public Move, so they get the same logging;
    /// the in parameters pass the two structs on by reference.
    /// </summary>
    AssociativityMoveResult IAssociativityRepoObjectService.Move(global::Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<global::Eldeza.ModelsRepository.DataProvider.ProductInstanceOrFamilyId> selectionSet, in global::Prisarix.Common.ValueObjects.Common.Position3D positionToMove, in global::Prisarix.Common.ValueObjects.Common.SpaceVector offset) => Move(selectionSet, in positionToMove, in offset);

    public AssociativityMoveResult Move(global::Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<global::Eldeza.ModelsRepository.DataProvider.ProductInstanceOrFamilyId> selectionSet, in global::Prisarix.Common.ValueObjects.Common.Position3D positionToMove, in global::Prisarix.Common.ValueObjects.Common.SpaceVector offset)
    {
        const string methodName = "Eldeza.AssociativityObjects.Services.AssociativityRepoObjectService.Move";
        var argumentsStringBuilder = new System.Text.StringBuilder();
        // selectionSet is written as a fixed label, not its contents, while the two position
        // values are formatted through string interpolation.
        argumentsStringBuilder.Append("Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Eldeza.ModelsRepository.DataProvider.ProductInstanceOrFamilyId> selectionSet = RefLike type without ToString() method ");
        argumentsStringBuilder.Append($"Prisarix.Common.ValueObjects.Common.Position3D positionToMove = {positionToMove} ");
        argumentsStringBuilder.Append($"Prisarix.Common.ValueObjects.Common.SpaceVector offset = {offset} ");
        // The entry is logged before the stopwatch starts, so building and writing the argument
        // text is not counted in the elapsed time.
        _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var returnValue = __item0.Move(selectionSet, in positionToMove, in offset);
            // The stopwatch is stopped before the result is logged, so the logging call is
            // excluded from the reported milliseconds.
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (System.Exception __exception)
        {
            // On an exception no elapsed time is logged; only the method name and the exception
            // are recorded.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
            // A bare throw rethrows the same exception with its original stack trace, so callers
            // see the inner failure as if there were no wrapper.
            throw;
        }
    }

    public System.Collections.Generic.List<global::Eldeza.ModelsRepository.DataProvider.ProductInstanceOrFamilyId> GetConnectedObjects(global::Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<global::Eldeza.ModelsRepository.DataProvider.ProductInstanceOrFamilyId> selectionSet)
    {
        const string methodName = "Eldeza.AssociativityObjects.Services.AssociativityRepoObjectService.GetConnectedObjects";
        var argumentsStringBuilder = new System.Text.StringBuilder();
        // As in Move, the selection list is logged only by its label.
        argumentsStringBuilder.Append("Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Eldeza.ModelsRepository.DataProvider.ProductInstanceOrFamilyId> selectionSet = RefLike type without ToString() method ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var returnValue = __item0.GetConnectedObjects(selectionSet);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (System.Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
            throw;
        }
    }

    public bool IsPreviousMoveOnSameData()
    {
        const string methodName = "Eldeza.AssociativityObjects.Services.AssociativityRepoObjectService.IsPreviousMoveOnSameData";
        // This method has no parameters, so the builder stays empty and the Arguments value is
        // logged as an empty string.
        var argumentsStringBuilder = new System.Text.StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var returnValue = __item0.IsPreviousMoveOnSameData();
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (System.Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
            throw;
        }
    }
}
